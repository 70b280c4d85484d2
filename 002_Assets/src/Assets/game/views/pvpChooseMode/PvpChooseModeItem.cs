/*
 * Keyed view model for one PvP mode tile: an unlock flag, the text shown while locked, and a tap
 * callback.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.pvpChooseMode
{
    public sealed class PvpChooseModeItem : ViewModel
    {
        public Mem<bool> unlocked;
        public Mem<string> lockText;
        public Action onTap;

        public PvpChooseModeItem(Key key) : base(key)
        {
        }
    }
}
