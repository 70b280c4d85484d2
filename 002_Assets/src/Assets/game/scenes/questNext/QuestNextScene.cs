/*
 * Briefly shows the current quest's description and progress, then returns to the previous screen
 * on its own.
 */
using System;
using Assets.game.scenes.helpers;
using Assets.game.views.questNext;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.scenes.questNext
{
    class QuestNextScene : SingleViewScene<QuestNextView, QuestNextViewModel>
    {
        readonly QuestHelper m_questHelper = new QuestHelper ();

        public QuestNextScene ()
        {
            SetHeader (new HeaderState (){ back = false, gold=false, ticket=false,settings=true });
            this.CreateView (Defines.UI.QuestNext, new QuestNextViewModel () {
                questDesc = Atom.Func (() => m_questHelper.GetQuestLocalizedDescription ()),
                questNumber = Atom.Func (() => m_questHelper.GetQuestLocalizedProgress ())
            });
            // Scheduled in the constructor, so the return happens after a delay of 2 with no input
            // from the player.
            Timer.Delayed (2, () => router.RouteBack (this));
        }
    }
}
