using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;
using System;
using TMPro;

namespace Assets.game.views.mainMenu
{
    /// <summary>
    /// View of the main menu scene. Main menu view.
    /// </summary>
    public sealed class MainMenuView : UIView<IMainMenuModel>
    {
        /// <summary>
        /// Text with information about the pve new level counter.
        /// </summary>
        [Header("Texts")]
        public TMP_Text pveCounterText;

        /// <summary>
        /// Text with information about the pvp lock.
        /// </summary>
        public TMP_Text pvpLockText;

        /// <summary>
        /// Object locking pvp mode.
        /// </summary>
        [Header("Roots")]
        public GameObject pvpLockedRoot;

        /// <summary>
        /// Object unlocking pvp mode.
        /// </summary>
        public GameObject pvpUnlockedRoot;

        /// <summary>
        /// Pve play button.
        /// </summary>
        [Header("Buttons")]
        public Button m_playButton;

        /// <summary>
        /// Pvp play button.
        /// </summary>
        public Button m_pvpButton;

        /// <summary>
        /// Binding the functions to the play buttons.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Both lambdas read the model at click time, so a later model is used.
            m_playButton.Click(() => model.onPlay);
            m_pvpButton.Click(() => model.onPvp);
        }

        /// <summary>
        /// Render of UI Elements.
        /// </summary>
        protected override void Render()
        {
            base.Render();
            var isPvpLocked = model.pvpLocked.value;
            // Exactly one of the locked and unlocked pvp roots is shown.
            pvpLockedRoot.SetActive(isPvpLocked);
            pvpUnlockedRoot.SetActive(!isPvpLocked);
            // The lock text is set even while pvp is unlocked.
            pvpLockText.text = model.pvpLockText.value;
            // Both texts are read fresh from their atoms on every render.
            pveCounterText.text = model.pveCounterText.value;
        }
    }
}
