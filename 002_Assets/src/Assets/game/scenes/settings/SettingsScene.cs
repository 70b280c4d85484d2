/*
 * Acts as its own settings view model. Its properties are computed on read from audio mute state,
 * the locale, config, app settings and a quest helper. Its interface handlers route to other
 * screens, toggle audio or locale, restore purchases, or wipe storage. The two mute flags are
 * cached in atoms; the constructor subscribes to audio mute changes to refresh them, and OnDrop
 * unsubscribes.
 */
using System;
using Assets.game.logic.server;
using Assets.game.scenes.commands;
using Assets.game.scenes.helpers;
using Assets.game.views.settings;
using DraneTro;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Config;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.settings
{
    internal class SettingsScene : SingleViewScene<SettingsView, ISettingsViewModel>, ISettingsViewModel
    {
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        /// <summary>
        /// There are two separate stores: the default one and one named as local storage. Reset
        /// clears and saves both.
        /// </summary>
        private readonly IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);
        private readonly IConfig m_config = Locator.Resolve<IConfig>();
        private readonly IServer m_server = Locator.Resolve<IServer>();
        private readonly IStore m_store = Locator.Resolve<IStore>();
        private readonly AppSettings m_appSettings = Locator.Resolve<AppSettings>();
        private readonly QuestHelper m_questHelper = new QuestHelper();
        
        private IAtom<bool> m_isEffectsMutedMem;
        private IAtom<bool> m_isMusicMutedMem;
        
        /// <summary>
        /// Atom.Of keeps the atom in the given field, so the mute state is cached there.
        /// Audio_groupMutedChanged forces it to be recomputed.
        /// </summary>
        private bool isEffectsMuted => Atom.Of(ref m_isEffectsMutedMem, () => Audio.isGroupMuted(Defines.AudioTags.EFFECTS));
        private bool isMusicMuted => Atom.Of(ref m_isMusicMutedMem, () => Audio.isGroupMuted(Defines.AudioTags.MUSIC));
        public string lang => Localization.Localize("LANG_" + Localization.currentLocale.ToUpper());
        public string effects => GetLocalizedOnOff(!isEffectsMuted);
        public string sound => GetLocalizedOnOff(!isMusicMuted);
        /// <summary>
        /// This always passes Disconnected, so it yields the SETTINGS_DISCONNECTED text.
        /// </summary>
        public string vk => GetLocalizedConnected(SocialState.Disconnected);
        public string versionInfo => GetVersionInfo();

        public string questTitle => m_questHelper.GetQuestLocalizedTitle();
        public string questText => m_questHelper.GetQuestLocalizedDescription();
        public string questNumber => m_questHelper.GetQuestLocalizedProgress();
        public float questProgress => m_questHelper.GetQuestProgress01();
        public bool questCanClose => m_questHelper.CanClose();

        //-----------------------------------------------

        public SettingsScene()
        {
            SetHeader(new HeaderState {back = true, ticket = false, gold = false, settings = false, footer = false});

            CreateView(Defines.UI.Settings, this);

            Audio.groupMutedChanged += Audio_groupMutedChanged;
        }

        protected override void OnDrop()
        {
            base.OnDrop();
            
            Audio.groupMutedChanged -= Audio_groupMutedChanged;
        }

        private void Audio_groupMutedChanged(string group, bool muted)
        {
            // Both cached flags are refreshed whichever group changed, because the group argument
            // is not checked.
            Atom.ForceUpdate(() => isEffectsMuted);
            Atom.ForceUpdate(() => isMusicMuted);
        }

        private string GetVersionInfo()
        {
            // Produces text of the form "v.<application version> (<config build>/<config
            // version>)".
            return string.Format("v.{0} ({1}/{2})", Application.version, m_config.build, m_config.version);
        }

        void ISettingsViewModel.OnControlModeButton()
        {
            router.OpenChooseGameControl();
        }

        void ISettingsViewModel.OnVkClick()
        {
        }

        void ISettingsViewModel.OnVkCommunityClick()
        {
            OpenCommunity(m_appSettings.vkCommunityUrl);
        }

        void ISettingsViewModel.OnFbCommunityClick()
        {
            OpenCommunity(m_appSettings.fbCommunityUrl);
        }

        void ISettingsViewModel.OnDiscordCommunityClick()
        {
            OpenCommunity(m_appSettings.discordCommunityUrl);
        }
        
        void ISettingsViewModel.OnSupportClick()
        {
            OpenCommunity(m_appSettings.supportUrl);
        }

        private void OpenCommunity(string url)
        {
            Application.OpenURL(url);
        }

        void ISettingsViewModel.OnResetClick()
        {
            var title = Localization.Localize("RESETACCOUNT_TITLE");
            var desc = Localization.Localize("RESETACCOUNT_DESC");
            var ok = Localization.Localize("RESETACCOUNT_OK");
            var no = Localization.Localize("RESETACCOUNT_NO");

            router.Alert(title, desc, true, ok, no, AlertMode.Default).Then(button =>
            {
                // Deleting alone is not enough: each store is saved after deletion so the wipe
                // persists before the app quits.
                if (button == AlertButton.Positive)
                {
                    m_storage.DeleteAll();
                    m_storage.Save();
                    
                    m_localStorage.DeleteAll();
                    m_localStorage.Save();
                    
                    Application.Quit();
                }
            });
        }

        void ISettingsViewModel.OnAuthorsClick()
        {
            router.OpenAuthors();
        }

        void ISettingsViewModel.OnSoundClick()
        {
            // Sets music muted to the inverse of the cached flag; the mute-change event then
            // refreshes the cache.
            Audio.SetGroupMuted(Defines.AudioTags.MUSIC, !isMusicMuted);
        }

        void ISettingsViewModel.OnEffectsClick()
        {
            Audio.SetGroupMuted(Defines.AudioTags.EFFECTS, !isEffectsMuted);
        }

        void ISettingsViewModel.OnRestoreClick()
        {
            // On success, the alert shows the number of restored purchases. A StoreException is
            // caught and ignored, so a failed restore shows nothing.
            m_store.RestorePurchases().Then(restoredCount =>
            {
                var title = Localization.Localize("RESTOREPURCHASES_TITLE");
                var desc = Localization.Localize("RESTOREPURCHASES_DESC", "num", restoredCount);
                var ok = Localization.Localize("RESTOREPURCHASES_OK");
                
                return router.Alert(title, desc, true, ok, null, AlertMode.Default);
            }).Catch<StoreException>(ex =>
            {
                // ignore
            });
        }

        void ISettingsViewModel.OnLangClick()
        {
            // The locale switches only between ru and en: ru becomes en, and any other locale, en
            // included, becomes ru.
            Localization.SetLocale(Localization.currentLocale == "ru" ? "en" : "ru");
        }

        void ISettingsViewModel.OnHomeClick()
        {
            // Throws NotSupportedException whenever it is invoked.
            throw new NotSupportedException();
        }

        //-----------------------------------------------
        
        private static string GetLocalizedOnOff(bool on)
        {
            return Localization.Localize(on ? "SETTINGS_ON" : "SETTINGS_OFF");
        }

        private static string GetLocalizedConnected(SocialState state)
        {
            // Disconnected and any unlisted value fall through to the disconnected text.
            switch (state)
            {
                case SocialState.Connected:
                    return Localization.Localize("SETTINGS_CONNECTED");

                case SocialState.Connecting:
                    return Localization.Localize("SETTINGS_CONNECTING");
            }
            
            return Localization.Localize("SETTINGS_DISCONNECTED");
        }

        //-----------------------------------------------

        private enum SocialState
        {
            Disconnected,
            Connecting,
            Connected,
        }

        // ------------------------------------

        public void OnSkipQuestClick()
        {
            // Runs a complete-quest command with buy completion turned on, passing this scene's
            // router.
            new CompleteQuestCommand(router).SetTryBuyCompletion(true).Execute();
        }
    }
}
