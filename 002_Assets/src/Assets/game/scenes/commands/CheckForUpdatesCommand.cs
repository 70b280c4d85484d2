/*
 * Compares the running build number with a build number from the server. When the server's number
 * is higher, the player must go through an update dialog; the positive button first opens the
 * update link, and with either button the app then quits. When the builds are equal, or the
 * server's number is lower, the returned future completes and nothing is shown.
 */
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.commands
{
    sealed class CheckForUpdatesCommand
    {
        private readonly IAppRouter m_router;
        private readonly IConfig m_config = Locator.Resolve<IConfig>();
        private readonly string m_updateLink;
        private readonly int m_build;

        public CheckForUpdatesCommand(IAppRouter router, int build, string updateLink)
        {
            m_router = router;
            m_updateLink = updateLink;
            m_build = build;
        }

        public Future Execute(int serverBuild)
        {
            return Future.Value()
                .Then(() =>
                {
                    // The comparison is strictly greater: build 41 against server 42 shows the
                    // dialog, while 42 against 42 does not.
                    if (serverBuild > m_build)
                    {
                        Debug.LogFormat("CheckForUpdates: current={0}, actual={1}, UPDATE AVAILABLE", m_build, serverBuild);

                        var title = Localization.Localize("GAMEUPDATE_POPUP_TITLE");
                        var message = Localization.Localize("GAMEUPDATE_POPUP_DESC");
                        var ok = Localization.Localize("GAMEUPDATE_POPUP_OK");
                        var no = Localization.Localize("GAMEUPDATE_POPUP_NO");

                        return m_router.Alert(title, message, false, ok, no)
                            .Then(button =>
                            {
                                if (button == AlertButton.Positive)
                                {
                                    Application.OpenURL(m_updateLink);
                                }
                            })
                            .Then(() =>
                            {
                                
                                // Runs after either button, so declining the update also quits;
                                // Future.Infitite() is returned in place of a completed future.
                                Application.Quit();
                                return Future.Infitite();
                            });                                          
                    }
                    else
                    {
                        Debug.LogFormat("CheckForUpdates: current={0}, actual={1}, up to date", m_build, serverBuild);
                        return Future.Value();
                    }
                });
        }
    }
}
