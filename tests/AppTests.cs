/*
 * End-to-end tests of the app core, each one running inside an AppBoot that starts the game the
 * way the host does and disposes it afterwards. A test drives it with frames, taps, typed text,
 * the back key and terminal lines. It then checks the active scene's type name, the text of the
 * host's show command, the captured log, PlayerPrefs and the host's quit flag. Back() holds Escape
 * for a single frame to stand for one press of the device back key.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Assets.game;
using Assets.game.app;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.logic.energy;
using Assets.game.logic.itemRepo;
using Assets.game.logic.levelsRepo;
using Assets.game.scenes;
using CommandTerminal;
using D001Tests;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Unity;
using SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The app core started as the host starts it: boot, update check, errors, pause, stack, loader, terminal, alerts.</summary>
[Collection("Unity")]
public class AppTests
{
    static void Back()
    {
        // The key stays down for exactly one frame so the game sees a single press; the half
        // second that follows lets the scene transition finish.
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Input.SetKey(KeyCode.Escape, false);
        Host.Run(0.5f);
    }

    [Fact]
    public void Job1_BootShowsTheMainMenu_AndAFirstLaunchOpensLevelOne()
    {
        // The default boot is a returning player, so it waits until the main menu and the
        // currencies view are shown.
        using (var boot = new AppBoot())
        {
            Assert.Equal("MainScrollScene", boot.sceneName);
            var shown = boot.Show();
            Assert.Contains("button Shop", shown);
            Assert.DoesNotContain("[preloader", shown);
            Assert.Contains("Startup", string.Join("\n", boot.log));
            // Shop opens the store, and Play on the store leads back out of it.
            boot.Tap("Shop");
            Assert.True(boot.appRouter.currentSceneIsStore);
            boot.Tap("Play");
            Assert.False(boot.appRouter.currentSceneIsStore);
        }
        // On a first launch the boot returns right after loading the first scene, because the
        // tutorial flag is unset and the game heads for level 1 instead of the menu.
        using (var boot = new AppBoot(firstLaunch: true))
        {
            // The chapter list can be read only after LevelsRepo is registered in the Locator.
            boot.RunUntil(() => Locator.TryResolve<LevelsRepo>() != null);
            var level = boot.Get<LevelsRepo>().GetChapters()[0].levels[0];
            boot.RunUntil(() => SceneManager.GetActiveScene().name == level.scene);
            // The flag reads 1 afterwards even though this boot never seeded it, so opening level
            // 1 sets it.
            Assert.Equal(1, PlayerPrefs.GetInt("Tutor." + Defines.Tutorial.StartFromGame, 0));
        }
    }

    [Fact]
    public void Job2_AServerBuildAboveOursForcesTheUpdate()
    {
        // The server holds its reply until the menu is up, so the boot's wait for the menu
        // succeeds first and the update answer arrives afterwards.
        var menuShown = new ManualResetEventSlim();
        var listener = new HttpListener();
        var url = "http://127.0.0.1:" + Loopback.FreePort() + "/";
        listener.Prefixes.Add(url);
        listener.Start();
        // Its own thread, as a pool thread held waiting could starve the game's request of threads.
        var server = new Thread(() =>
        {
            try
            {
                var context = listener.GetContext();
                menuShown.Wait(10000);
                var body = Encoding.UTF8.GetBytes("99/default");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (HttpListenerException) { }
        });
        server.IsBackground = true;
        server.Start();
        try
        {
            // The seed runs before the first scene loads, so the game's update check asks this
            // local server instead of the configured one.
            using (var boot = new AppBoot(seed: () => UnityScope.SetField(Resources.Load<AppSettings>(Defines.System.App), "m_serverVersionUrl", url + "version.txt")))
            {
                menuShown.Set();
                boot.RunUntil(() => boot.sceneName == "AlertBoxScene");
                // The answer is cached in PlayerPrefs under WebConfig.version; its build 99 is
                // above the running build, which the log elsewhere gives as 1.
                Assert.Equal("99/default", PlayerPrefs.GetString("WebConfig.version"));
                Assert.Contains(Localization.Localize("GAMEUPDATE_POPUP_TITLE"), boot.Show());
                // Accepting the update opens a URL and asks the host to quit.
                boot.Tap("Positive");
                Assert.Contains(boot.log, l => l.StartsWith("Application.OpenURL: "));
                Assert.True(Host.quitRequested);
            }
        }
        finally
        {
            listener.Close();
        }
    }

    [Fact]
    public void UpdateCheck_UsesTheCachedVersionWhenTheServerIsDown_AndBuildZeroWithout()
    {
        // A free port with no listener makes the version request fail, so the check falls back to
        // the cached value.
        Action offline = () => UnityScope.SetField(Resources.Load<AppSettings>(Defines.System.App), "m_serverVersionUrl", "http://127.0.0.1:" + Loopback.FreePort() + "/version.txt");
        using (var boot = new AppBoot(seed: () => { offline(); PlayerPrefs.SetString("WebConfig.version", "99/default"); }))
        {
            boot.RunUntil(() => boot.log.Any(l => l.StartsWith("CheckForUpdates: current=1, actual=99")));
        }
        using (var boot = new AppBoot(seed: () => { offline(); PlayerPrefs.SetString("WebConfig.version", "garbage"); }))
        {
            // A cached value that cannot be parsed counts as build 0, below the current 1, so no
            // update alert appears and the menu stays.
            boot.RunUntil(() => boot.log.Any(l => l.StartsWith("CheckForUpdates: current=1, actual=0")));
            Assert.Equal("MainScrollScene", boot.sceneName);
        }
    }

    [Fact]
    public void Job3_AnUncaughtErrorBecomesAnAlertWithQuit()
    {
        using (var boot = new AppBoot())
        {
            // A failed future that nothing handles becomes the error alert, with the message text
            // and a Negative button labelled Quit; Close dismisses it without quitting.
            Future.Error(new Exception("boom"));
            boot.Run(0.5f);
            var shown = boot.Show();
            Assert.Equal("AlertBoxScene", boot.sceneName);
            Assert.Contains(Localization.Localize("ERROR_TITLE"), shown);
            Assert.Contains("boom", shown);
            Assert.Contains("button Negative \"Quit\"", shown);
            boot.Tap("Close");
            Assert.Equal("MainScrollScene", boot.sceneName);
            Assert.False(Host.quitRequested);
        }
    }

    [Fact]
    public void Errors_EachKindGetsItsOwnAnswer()
    {
        using (var boot = new AppBoot())
        {
            // Cancellation produces no visible answer at all. The InvalidOperationException is
            // logged and its notice text appears, while the active scene stays the menu.
            Future.Error(new OperationCanceledException());
            Future.Error(new InvalidOperationException("busy"));
            boot.Run(0.5f);
            Assert.Equal("MainScrollScene", boot.sceneName);
            Assert.Contains(boot.log, l => l.StartsWith("Exception: InvalidOperationException: busy"));
            Assert.Contains("\"Operation not available\"", boot.Show());

            // Missing gold opens the store's no-gold alert, which Positive dismisses.
            Future.Error(new NoEnoughtGoldException());
            boot.Run(0.5f);
            Assert.Contains(Localization.Localize("STORE_NO_GOLD_TITLE"), boot.Show());
            boot.Tap("Positive");

            // A store error is shown by its error name in an alert that Close dismisses.
            Future.Error(new StoreException(StoreError.ProductNotFound));
            boot.Run(0.5f);
            Assert.Contains("ProductNotFound", boot.Show());
            boot.Tap("Close");

            // A corrupted atom opens an alert whose Negative button quits the app.
            Future.Error(new AtomCorruptedException("edited"));
            boot.Run(0.5f);
            boot.Tap("Negative");
            Assert.True(Host.quitRequested);
        }
    }

    [Fact]
    public void Job4_PauseSavesAndSchedulesReminders_ResumeCancelsThem()
    {
        using (var boot = new AppBoot())
        {
            var progress = Path.Combine(boot.dir, boot.Get<AppSettings>().progressPath);
            // The recorded lists are emptied so that only the calls made by this pause and resume
            // are counted.
            NotificationManager.Instance.Scheduled.Clear();
            NotificationManager.Instance.Cancelled.Clear();
            Host.Pause(true);
            Assert.True(File.Exists(progress));
            // Pausing writes the progress file under the data folder and schedules reminders 1 and
            // 2; resuming then cancels ids 1, 2 and 3.
            Assert.Equal(new[] { 1, 2 }, NotificationManager.Instance.Scheduled.Select(n => n.Id).ToArray());
            Host.Pause(false);
            Assert.Equal(new[] { 1, 2, 3 }, NotificationManager.Instance.Cancelled.ToArray());
        }
    }

    [Fact]
    public void Job5_TheBackKeyWalksDownTheStack_AndAsksBeforeQuitting()
    {
        using (var boot = new AppBoot())
        {
            boot.router.OpenSettings();
            boot.Run(0.5f);
            Assert.Equal("SettingsScene", boot.sceneName);
            // Back from settings returns to the menu. Back on the menu opens a quit confirmation,
            // and its Positive button returns to the menu without quitting.
            Back();
            Assert.Equal("MainScrollScene", boot.sceneName);
            Back();
            Assert.Equal("AlertBoxScene", boot.sceneName);
            boot.Run(0.5f);
            Assert.Contains("Do you really want to quit?", boot.Show());
            boot.Tap("Positive");
            Assert.Equal("MainScrollScene", boot.sceneName);
            Assert.False(Host.quitRequested);
        }
    }

    [Fact]
    public void Router_OverlaysPauseBelow_DialogsUnfocus_OneSceneOfAType()
    {
        using (var boot = new AppBoot())
        {
            var menu = (AppSceneBase)boot.scene;
            boot.router.OpenSettings();
            var settings = (AppSceneBase)boot.scene;
            // The settings overlay pauses the menu below it, and routing back from that paused
            // menu is refused.
            Assert.Equal(SceneState.Pause, menu.sceneState);
            Assert.False(boot.router.RouteBack(menu));

            // An alert over settings only unfocuses them. This alert, opened with false as its
            // third argument, is still shown after the back key.
            var first = boot.router.Alert("One", "first", false, "OK");
            boot.Run(0.5f);
            Assert.Equal(SceneState.Unfocus, settings.sceneState);
            Back();
            Assert.Equal("AlertBoxScene", boot.sceneName);
            // Opening a second alert answers the first one with Cancel, since only one alert scene
            // is kept; the back key then cancels the second and refocuses settings.
            var second = boot.router.Alert("Two", "second", true, "OK");
            Assert.Equal(AlertButton.Cancel, first.value);
            boot.Run(0.5f);
            Back();
            Assert.Equal(AlertButton.Cancel, second.value);
            Assert.Equal(SceneState.Focus, settings.sceneState);
            ((IScene)settings).ApplySceneEvent(SceneEvent.Resume);
            Assert.Contains("Error: Cannot Resume scene SettingsScene in Focus state", boot.log);
        }
    }

    [Fact]
    public void Job6_TheLoaderCoversTheSwitchIntoTheMenu()
    {
        using (var boot = new AppBoot())
        {
            boot.router.OpenSettings();
            boot.Run(0.5f);
            // The loader appears one frame after OpenStore and is still covering the switch after
            // 0.1 s; it is gone once the store is shown.
            var done = boot.router.OpenStore();
            Host.Frame();
            Assert.Contains("[loader", boot.Show());
            Host.Run(0.1f);
            Assert.False(done.isDone);
            boot.RunUntil(() => done.isDone);
            boot.Run(0.5f);
            Assert.True(boot.appRouter.currentSceneIsStore);
            Assert.DoesNotContain("[loader", boot.Show());
        }
    }

    [Fact]
    public void Job41_TypedTerminalCommandsChangeGoldItemsAndEnergy()
    {
        using (var boot = new AppBoot())
        {
            var account = boot.Get<IAccount>();
            var gold = account.gold;
            // A negative gold amount changes nothing, so only the 250 added shows up in the total.
            boot.Line("profile.gold 250");
            boot.Line("profile.gold -5");
            Assert.Equal(gold + 250, account.gold);
            Assert.Contains("Add 250 gold", boot.log);

            boot.Line("profile.items all");
            var items = boot.Get<ItemRepo>();
            Assert.All(items.GetKnives(), k => Assert.True(account.HasKnife(k)));
            Assert.All(items.GetBoxes(), b => Assert.True(account.HasBox(b)));

            var energy = boot.Get<EnergyLogic>();
            // From 0, adding 5 and removing 2 leaves 3. Removing 9, more than there is, is refused
            // and energy stays at 3; max sets it to 100.
            boot.Line("profile.energy zero");
            Assert.Equal(0, energy.energy);
            boot.Line("profile.energy 5");
            boot.Line("profile.energy -2");
            boot.Line("profile.energy -9");
            Assert.Equal(3, energy.energy);
            boot.Line("profile.energy max");
            Assert.Equal(100, energy.energy);

            // The gold command without an argument leaves an error message in the terminal shell.
            boot.Line("profile.gold");
            Assert.NotNull(Terminal.Shell.IssuedErrorMessage);
        }
    }

    [Fact]
    public void Job25_AlertsAnswerAfterClosing_InputAlertsReturnTheTypedText_NamePromptSavesTheValidatedName()
    {
        using (var boot = new AppBoot())
        {
            // The future answers with the button tapped, once the alert has closed.
            var answer = boot.router.Alert("Title", "Message", true, "Yes", "No");
            boot.Run(0.5f);
            Assert.Contains("button Positive \"Yes\"", boot.Show());
            boot.Tap("Negative");
            Assert.Equal(AlertButton.Negative, answer.value);

            var typed = boot.router.InputAlert("Code", "Enter the code", "", "", "OK");
            boot.Run(0.5f);
            // The back key does not close the input alert, since typing into its field still works
            // afterwards.
            Back();
            boot.Type("Input", "Racer 7");
            boot.Tap("Positive");
            Assert.Equal("Racer 7", typed.value);

            var name = boot.Get<IAccount>().userName.value;
            // Negative completes the name prompt and leaves the stored name unchanged.
            var named = boot.router.NameInputAlert();
            boot.Run(0.5f);
            Assert.Contains("\"Player name\"", boot.Show());
            boot.Tap("Negative");
            Assert.True(named.isDone);
            Assert.Equal(name, boot.Get<IAccount>().userName.value);

            boot.router.NameInputAlert();
            boot.Run(0.5f);
            boot.Type("Input", "Racer 7");
            boot.Tap("Positive");
            // The typed "Racer 7" is stored as "Racer7", with the space taken out by the name
            // validation.
            Assert.Equal("Racer7", boot.Get<IAccount>().userName.value);
            Assert.Equal("MainScrollScene", boot.sceneName);
        }
    }

    /// <summary>
    /// Implements both command interfaces while no handler is registered for it.
    /// </summary>
    sealed class NoSuchCommand : ICommand, ICommand<int> { }

    [Fact]
    public void Commands_WithoutAHandlerFail()
    {
        using (var boot = new AppBoot())
        {
            var context = boot.Get<IAppContext>();
            // A command without a result throws at once, while one with a result fails its future
            // with CommandHandlerNotFoundException.
            Assert.Throws<InvalidOperationException>(() => context.ExecuteCommand((ICommand)new NoSuchCommand()));
            Assert.IsType<CommandHandlerNotFoundException>(UnityScope.ErrorOf(context.ExecuteCommand((ICommand<int>)new NoSuchCommand())));
        }
    }
}
