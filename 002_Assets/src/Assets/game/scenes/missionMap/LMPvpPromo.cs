/*
 * A levels-map promo item with a fixed unlocked flag, which LM_ChapterResolver uses to pick its
 * view.
 */
using Assets.game.views.levelsMap.promo;
using DraneTro.Arch.View;

namespace Assets.game.scenes.missionMap
{
    internal class LMPvpPromo : LMPromo
    {
        public bool unlocked { get; }

        public LMPvpPromo(Key key, bool unlocked) : base(key)
        {
            this.unlocked = unlocked;
        }
    }
}
