/*
 * Model for the PvP mode chooser. It holds the player's name, rating and stats texts, three mode
 * item models, and an edit-profile callback.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.pvpChooseMode
{
    public class PvpChooseMode
    {
        public Mem<string> stats;
        public Mem<string> userName;
        public Mem<string> rating;
        public Mem<PvpChooseModeItem> race;
        public Mem<PvpChooseModeItem> deadRace;
        public Mem<PvpChooseModeItem> royalRace;
        public Action onEditProfile;
    }
}
