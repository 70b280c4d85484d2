using System;
using DraneTro.Async;

namespace Assets.game.views.mainMenu
{
    /// <summary>
    /// Model of the main menu scene. Main menu model.
    /// </summary>
    public class MainMenuModel : IMainMenuModel
    {
        /// <summary>
        /// Returns the text value of the pve level counter.
        /// </summary>
        public IAtom<string> pveCounterText { get; }

        /// <summary>
        /// Returns the text value indicated next to the pvp lock.
        /// </summary>
        public IAtom<string> pvpLockText { get; }

        /// <summary>
        /// Whether pvp mode is locked.
        /// </summary>
        public IAtom<bool> pvpLocked { get; }

        /// <summary>
        /// Callback function performed on the start button.
        /// </summary>
        public Action onPlay { get; private set; }

        /// <summary>
        /// Callback function performed on the pvp button.
        /// </summary>
        public Action onPvp { get; private set; }

        /// <summary>
        /// Creates a model of the main menu view.
        /// </summary>
        /// <param name="onPlay">pve button callback function.</param>
        /// <param name="onPvp">pvp button callback function.</param>
        /// <param name="pvpLockText">Contains text about pvp lock information.</param>
        /// <param name="pvpLocked">Whether pvp mode is locked.</param>
        /// <param name="pveCounterText">Contains the value of how many levels have been passed in the pve.</param>
        public MainMenuModel(Action onPlay, Action onPvp, IAtom<string> pvpLockText, IAtom<bool> pvpLocked, IAtom<string> pveCounterText)
        {
            // Actions and atoms are stored as given; the menu view binds the actions directly, so
            // they must not be null when pressed.
            this.onPlay         = onPlay;
            this.onPvp          = onPvp;
            this.pvpLockText    = pvpLockText;
            this.pvpLocked      = pvpLocked;
            this.pveCounterText = pveCounterText;
        }
    }
}
