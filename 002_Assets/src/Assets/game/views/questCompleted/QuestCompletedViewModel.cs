/*
 * Model carrying the quest title atom that QuestCompletedView displays.
 */
using DraneTro.Async;

namespace Assets.game.views.questCompleted
{
    public class QuestCompletedViewModel
    {
        public IAtom<string> questTitle { get; set; }
    }
}
