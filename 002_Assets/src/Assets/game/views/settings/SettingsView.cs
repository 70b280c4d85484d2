/*
 * Settings screen. Awake wires each button to the matching ISettingsViewModel handler. Render
 * copies the sound, effects, language, version and vk texts, plus the current quest's title, text,
 * number and progress. The quest skip button is shown only while the model allows the quest to be
 * closed.
 */
using DraneTro.Arch.View;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.settings
{
    public sealed class SettingsView : UIAnimatedView<ISettingsViewModel>
    {
        [Header("Texts")]
        public TMP_Text m_soundText;
        public TMP_Text m_effectsText;
        public TMP_Text m_langText;
        public TMP_Text m_vkText;
        public TMP_Text m_versionInfoText;

        [Header("Buttons")]
        public Button m_soundButton;
        public Button m_effectsButton;
        public Button m_langButton;
        public Button m_restoreButton;
        public Button m_vkButton;
        public Button m_authorsButton;
        public Button m_controlModeButton;
        public Button m_homeButton;
        public Button m_resetAccountButton;
        public Button m_vkCommunityButton;
        public Button m_fbCommunityButton;
        public Button m_discordCommunityButton;
        public Button m_supportButton;

        /// <summary>
        /// The quest block holds the current quest's title, description, number, progress slider
        /// and skip button.
        /// </summary>
        [Header("Quest")]
        public TMP_Text m_questTitle;
        public TMP_Text m_questText;
        public TMP_Text m_questNumber;
        public Slider m_questSlider;
        public Button m_skipQuestButton;

        protected override void Awake()
        {
            base.Awake();

            m_soundButton.Click(() => model.OnSoundClick);
            m_effectsButton.Click(() => model.OnEffectsClick);
            m_langButton.Click(() => model.OnLangClick);
            m_restoreButton.Click(() => model.OnRestoreClick);
            m_vkButton.Click(() => model.OnVkClick);
            m_controlModeButton.Click(() => model.OnControlModeButton);
            m_vkCommunityButton.Click(() => model.OnVkCommunityClick);
            m_fbCommunityButton.Click(() => model.OnFbCommunityClick);
            m_discordCommunityButton.Click(() => model.OnDiscordCommunityClick);
            m_supportButton.Click(() => model.OnSupportClick);

            // These three buttons are optional. Unity's implicit bool is false for an unassigned
            // or destroyed object, so their wiring is skipped in that case.
            if (m_authorsButton)
                m_authorsButton.Click(() => model.OnAuthorsClick);

            if (m_homeButton)
                m_homeButton.Click(() => model.OnHomeClick);
            
            if (m_resetAccountButton)
                m_resetAccountButton.Click(() => model.OnResetClick);

            m_skipQuestButton.Click(() => model.OnSkipQuestClick);
        }

        protected override void Render()
        {
            base.Render();

            m_soundText.text = model.sound;
            m_effectsText.text = model.effects;
            m_langText.text = model.lang;
            m_versionInfoText.text = model.versionInfo;
            m_vkText.text = model.vk;

            m_questTitle.text = model.questTitle;
            m_questText.text = model.questText;
            m_questNumber.text = model.questNumber;
            // Slider.value is clamped to the slider's min and max, so a questProgress outside that
            // range pins the slider to an end.
            m_questSlider.value = model.questProgress;
            // The skip button's whole GameObject is toggled rather than its interactable flag, so
            // the button disappears instead of greying out.
            m_skipQuestButton.gameObject.SetActive(model.questCanClose);
        }
    }
}
