/*
 * Settings screen contract: preformatted strings for sound, effects, language, social and version
 * labels, a quest block with a float progress and a close flag, and one parameterless click
 * handler per button, so a view only reads values and forwards taps.
 */
namespace Assets.game.views.settings {
    public interface ISettingsViewModel {
        string sound { get; }
        string effects { get; }

        string lang { get; }
        string vk { get; }
        string versionInfo { get; }

        string questTitle { get; }
        string questText { get; }
        string questNumber { get; }
        float questProgress { get; }
        bool questCanClose { get; }

        void OnSoundClick();
        void OnEffectsClick();
        void OnLangClick();
        void OnRestoreClick();
        void OnVkClick();
        void OnAuthorsClick();

        void OnControlModeButton();

        void OnVkCommunityClick();
        void OnFbCommunityClick();
        void OnDiscordCommunityClick();
        void OnSupportClick();

        void OnHomeClick();
        void OnResetClick();
        void OnSkipQuestClick();
    }
}
