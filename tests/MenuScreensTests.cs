/*
 * Drives the booted game's menu through AppBoot: each test changes account state, opens a page
 * through the router or a tap, runs real frames, and asserts on the account, the text returned by
 * app.Show and the page states. Private fields are reached by reflection, both to read the menu's
 * page array and to set a settings mode. MenuScene adds the menu scene's camera rig and
 * MenuControl when that scene loads, so a test that checks the camera creates it before AppBoot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.game;
using Assets.game.app;
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using Assets.game.scenes;
using Assets.game.scenes.interators;
using Assets.game.scenes.mainScrollView;
using Assets.game.views.collection;
using Assets.game.views.mainMenu;
using D001Tests;
using DraneTro.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;
using Object = UnityEngine.Object;

/// <summary>
/// The main menu's pages, the mission map and their header and footer, opened from the booted app
/// the way the game opens them (a router call or a tap).
/// </summary>
[Collection("Unity")]
public class MenuScreensTests
{
    static IAccount Account(AppBoot app) { return app.Get<IAccount>(); }

    /// <summary>
    /// Valid only while the menu is the current scene; the cast throws once the app has moved to
    /// another scene.
    /// </summary>
    static MainScrollScene Menu(AppBoot app) { return (MainScrollScene)app.scene; }

    static AppSceneBase Page(MainScrollScene menu, ScreenType screen)
    {
        // The page array is indexed by the ScreenType value, so pages must stay in the enum's
        // order for Page to return the right one.
        var pages = (ISceneWithView[])typeof(MainScrollScene).GetField("m_scenes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
        return (AppSceneBase)pages[(int)screen];
    }

    static void Open(AppBoot app, DraneTro.Async.Future opened)
    {
        // Waits for the router's future and rethrows its error, then runs one more second so the
        // opened page's transitions finish before it is inspected.
        GameWorld.Done(opened);
        app.Run(1f);
    }

    /// <summary>The shown collection or set item of this item key.</summary>
    static CollectionKnifeView Item(string key)
    {
        // Views without a model are skipped; when several views show the same key, the last one
        // found is taken.
        return Object.FindObjectsOfType<CollectionKnifeView>().Last(v => v.model != null && v.model.key == key);
    }

    /// <summary>A tap on that item's button.</summary>
    static void TapItem(AppBoot app, string key)
    {
        // Invokes the button's onClick directly, then runs a second so the purchase or equip flow
        // it starts can reach its dialog.
        Item(key).m_button.onClick.Invoke();
        app.Run(1f);
    }

    /// <summary>The menu scene's root objects (camera rig and MenuControl), created as the scene loads.</summary>
    sealed class MenuScene : IDisposable
    {
        public Transform camera, focus, panorama;

        /// <summary>
        /// Subscribes at construction, so it must exist before AppBoot to catch the menu scene's
        /// load.
        /// </summary>
        public MenuScene() { SceneManager.sceneLoaded += OnLoaded; }

        void OnLoaded(Scene scene, LoadSceneMode mode)
        {
            // Other scenes load through the same event, and only the menu scene gets the rig.
            if (scene.name != "Scene-Menu_Lightmap") return;
            focus = new GameObject("Focus").transform;
            // The focus and panorama points are the camera targets the footer test measures
            // against: (0, 1, −4) for the collection and (0, 10, −30) for sets.
            focus.position = new Vector3(0, 1, -4);
            panorama = new GameObject("Panorama").transform;
            panorama.position = new Vector3(0, 10, -30);
            var rig = new GameObject("MenuCamera").AddComponent<GetOverIt.MainMenuCameraController>();
            UnityScope.SetField(rig, "_focus", focus);
            UnityScope.SetField(rig, "_panorama", panorama);
            camera = rig.transform;
            var menu = new GameObject("MenuControl").AddComponent<MenuControl>();
            UnityScope.SetField(menu, "_mainMenuCamera", rig);
            // MenuControl gets its own character instance from the CharacterGame prefab.
            UnityScope.SetField(menu, "_characterController", Object.Instantiate(Resources.Load<GameObject>("CharacterGame")).GetComponent<CharacterController>());
        }

        public void Dispose() { SceneManager.sceneLoaded -= OnLoaded; }
    }

    [Fact]
    public void Job7_FooterTabsTurnThePagesAndTheCameraFocusesOnTheCollection()
    {
        // scene is opened before app, so it is disposed after it and its handler stays hooked for
        // the app's whole lifetime.
        using (var scene = new MenuScene())
        using (var app = new AppBoot())
        {
            var menu = Menu(app);
            Assert.Equal(ScreenType.Home, menu.activeScreen);
            // The account starts with 100 gold; the gold sums in later tests count from this
            // amount.
            Assert.Equal("100", GameLoop.app.currenciesView.m_goldView.m_amount.text);

            app.Tap("Collection");
            Assert.Equal(ScreenType.Collection, menu.activeScreen);
            // Turning to a page focuses it and unfocuses the page that was left.
            Assert.Equal(SceneState.Focus, Page(menu, ScreenType.Collection).sceneState);
            Assert.Equal(SceneState.Unfocus, Page(menu, ScreenType.Home).sceneState);
            app.Run(2f);
            // Two seconds bring the camera within 0.1 of the focus point.
            Assert.True((scene.camera.position - scene.focus.position).magnitude < 0.1f);

            app.Tap("Sets");
            app.Run(2f);
            Assert.Equal(ScreenType.Sets, menu.activeScreen);
            Assert.True((scene.camera.position - scene.panorama.position).magnitude < 0.1f);

            // The ticket add button in the header switches to the store page.
            app.Tap("TicketAdd");
            Assert.Equal(ScreenType.Store, menu.activeScreen);
        }
    }

    [Fact]
    public void Job8_HomeCountsTheNextLevelShowsThePvpLockAndPlaysTheLastUnlockedLevel()
    {
        using (var app = new AppBoot())
        {
            Account(app).AddLevel("level_0_1");
            app.Run(0.5f);
            var home = Object.FindObjectOfType<MainMenuView>();
            // With level_0_1 added, the home counter reads 2 and the lock text shows 2 against
            // PvpLevelsRequired.
            Assert.Equal("2", home.pveCounterText.text);
            Assert.Equal("2/" + app.Get<GameSettings>().PvpLevelsRequired, home.pvpLockText.text);
            Assert.True(home.pvpLockText.gameObject.activeInHierarchy);
            Account(app).AddLevel("level_0_2");
            app.Run(0.5f);
            // One more level removes the lock.
            Assert.False(home.pvpLockText.gameObject.activeInHierarchy);

            app.Tap("PlayLevel");
            app.RunUntil(() => app.sceneName == "SingleGameScene");
            app.Run(1f);
            // Play loads the last unlocked level, level_0_2, whose scene name starts with a
            // capital letter.
            Assert.Equal("Level_0_2", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void Job9_MissionMapNumbersLevelsAcrossChaptersShowsBestTimesAndToastsALockedLevel()
    {
        using (var app = new AppBoot())
        {
            Account(app).AddLevel("level_0_1");
            // 125 seconds shows on the map as 2:05, that is 2 × 60 + 5.
            Account(app).SaveDataForLevel("level_0_0", new LevelData { seconds = 125, stars = 2 });
            var toasts = new List<string>();
            GameLoop.app.currenciesView.m_onToast.AddListener(toasts.Add);
            Open(app, app.appRouter.OpenLevelsMap());

            var map = app.Show();
            // Chapter titles and level texts are looked for as quoted strings in the text from
            // app.Show.
            foreach (var text in new[] { "Chapter 1", "Tutorial", "Chapter 3", "Pirates", "\"6\"", "\"2:05\"" })
                Assert.Contains(text, map);

            // Tapping a locked level raises a toast on the currencies view.
            app.Tap("Level");
            Assert.Equal(new[] { "Complete the previous level first" }, toasts);

            ((IAppScene)app.scene).Back();
            app.RunUntil(() => app.sceneName == "MainScrollScene");
        }
    }

    [Fact]
    public void Job10_CollectionBuysAKnifeForGoldAfterConfirmingAndEquipsItOnTheNextTap()
    {
        using (var app = new AppBoot())
        {
            Account(app).AddAward(AwardDef.NewGoldAward(400));
            Open(app, app.router.OpenCollection());
            Assert.Equal(KnifeState.Active, Item("knife_default").model.state.value);
            Assert.Equal(KnifeState.LockedAdsBuy, Item("knife_ads").model.state.value);
            Assert.Equal(KnifeState.LockedRequirement, Item("knife_quest").model.state.value);
            Assert.Equal("Complete quest 2", Item("knife_quest").m_requirementText.text);
            Assert.Contains("300", Item("knife_gold").m_price.text);

            // The first tap asks for confirmation, Positive confirms it and Grab closes the award
            // screen.
            TapItem(app, "knife_gold");
            app.Tap("Positive");
            app.Tap("Grab");
            // Starting from 100 gold plus the 400 awarded, the 300-gold knife leaves 500 − 300 =
            // 200.
            Assert.Equal(200, Account(app).gold);
            Assert.Equal(KnifeState.Revealed, Item("knife_gold").model.state.value);

            TapItem(app, "knife_gold");
            // A second tap on a revealed knife equips it, after which its button is no longer
            // interactive.
            Assert.Equal("knife_gold", Account(app).activeKnife.value);
            Assert.False(Item("knife_gold").m_button.interactable);

            app.Tap("Characters");
            Assert.Equal(KnifeState.Active, Item("character_default").model.state.value);
        }
    }

    [Fact]
    public void Job11_ACollectedSetComesFirstAndItsRewardIsGrabbedOnce()
    {
        using (var app = new AppBoot())
        {
            Account(app).AddAward(AwardDef.NewKnifeAward("knife_gold"));
            Account(app).AddAward(AwardDef.NewKnifeAward("knife_ads"));
            var sets = app.Get<SetsInteractor>();
            // With both knives added, the Knives set is complete and counts as one new set before
            // the page opens.
            Assert.Equal(1, sets.newItemSets.value);
            Open(app, app.router.OpenSets());
            var panels = app.Show();
            // The set shows 3/3 and comes before Characters, so a collected set is listed first.
            Assert.Contains("\"Knives\"\n  \"3/3\"", panels);
            Assert.True(panels.IndexOf("\"Knives\"") < panels.IndexOf("\"Characters\""));

            app.Tap("GrabReward");
            // The set counts as grabbed only once its reward is taken.
            Assert.Empty(Account(app).grabbedSets.value);
            app.Tap("Grab");
            // Taking the reward adds tickets, records set_knives and clears the new-set count.
            Assert.Equal(30, Account(app).tickets);
            Assert.Equal(new[] { "set_knives" }, Account(app).grabbedSets.value);
            Assert.Equal(0, sets.newItemSets.value);
            // After the reward is taken there is no GrabReward button left to tap and no item
            // remains under the reward parent.
            Assert.False(GameHost.HostShell.Tap("GrabReward"));
            Assert.All(Object.FindObjectsOfType<CollectionKnifeView>(), v => Assert.NotEqual("rewardParent", v.transform.parent.name));
        }
    }

    [Fact]
    public void Job12_AGoldSpinTakesTheFeeRaisesItRollsAndShowsTheAward()
    {
        using (var app = new AppBoot())
        {
            Open(app, app.router.OpenRoulette());
            app.Tap("PlayGold");
            // One gold spin counts one spin and raises the fee from 100 to 200; the ad spin in a
            // later test leaves it at 100.
            Assert.Equal(1, (int)Account(app).rouletteSpined.value);
            Assert.Equal(200, (int)Account(app).spinGoldFee.value);
            // The award is shown in StoreGrabScene, and Grab returns to the roulette page.
            app.RunUntil(() => app.sceneName == "StoreGrabScene");
            Assert.Contains("Your award", app.Show());
            app.Tap("Grab");
            Assert.Equal(ScreenType.Roulette, Menu(app).activeScreen);
        }
    }

    [Fact]
    public void AnOverlayPausesEveryPageAndIgnoresPageChangesClosingItRefocusesOnlyTheActivePage()
    {
        using (var app = new AppBoot())
        {
            var menu = Menu(app);
            app.Tap("Settings");
            // With the settings overlay on top every page is paused, and GoToScreen is then
            // ignored, so the active page stays Home.
            foreach (ScreenType page in Enum.GetValues(typeof(ScreenType)))
                Assert.Equal(SceneState.Pause, Page(menu, page).sceneState);
            menu.GoToScreen(ScreenType.Roulette);
            Assert.Equal(ScreenType.Home, menu.activeScreen);

            ((IAppScene)app.scene).Back();
            app.Run(0.5f);
            Assert.Same(menu, app.scene);
            // Closing the overlay refocuses only Home; the other pages stay unfocused.
            Assert.Equal(SceneState.Focus, Page(menu, ScreenType.Home).sceneState);
            Assert.Equal(SceneState.Unfocus, Page(menu, ScreenType.Roulette).sceneState);
        }
    }

    [Fact]
    public void ALockedChapterIsBoughtForGoldWithThePreviousLevelsOrOpensOnceItsLevelsAndStarsAreDone()
    {
        using (var app = new AppBoot())
        {
            // Sets the private unlock mode on the shared AppSettings so chapters stay hidden until
            // bought or earned.
            UnityScope.SetField(app.Get<AppSettings>(), "m_missionMapUnlockMode", MissionMapUnlockMode.HidedWithManualUnlock);
            var account = Account(app);
            // 900 awarded plus the starting 100 gives 1000 gold, all of which the purchase below
            // takes.
            account.AddAward(AwardDef.NewGoldAward(900));
            Open(app, app.appRouter.OpenLevelsMap());
            Assert.DoesNotContain("Pirates", app.Show());

            app.Tap("Unlock");
            Assert.Contains("Unlock Town without finishing Tutorial?", app.Show());
            app.Tap("Positive");
            app.Tap("Positive");
            Assert.Equal(0, account.gold);
            Assert.Contains("chapter_1", account.chapters.value);
            // Buying grants chapter_1, every Tutorial level and the first Town level.
            Assert.Equal(new[] { "level_0_0", "level_0_1", "level_0_2", "level_1_0" }, account.levels.value.OrderBy(l => l));

            app.Run(1f);
            Assert.Contains("Pirates", app.Show());
            foreach (var level in new[] { "level_0_0", "level_0_1", "level_0_2", "level_1_0" })
                account.SaveDataForLevel(level, new LevelData { seconds = 60, stars = 1 });
            account.AddLevel("level_1_1");
            account.SaveDataForLevel("level_1_1", new LevelData { seconds = 60, stars = 2 });
            app.Run(0.5f);
            // Once every Town level has a result, the next chapter opens without payment:
            // chapter_2 and level_2_0 are added while gold stays 0.
            app.Tap("Unlock");
            Assert.Contains("You have finished Town", app.Show());
            app.Tap("Positive");
            Assert.Contains("chapter_2", account.chapters.value);
            Assert.Contains("level_2_0", account.levels.value);
            Assert.Equal(0, account.gold);
        }
    }

    [Fact]
    public void WithoutGoldTheRouletteOffersAnAdSpinThatRaisesNoFeeAndWithoutTicketsItAlertsAndOffersTheStore()
    {
        using (var app = new AppBoot())
        {
            // Taking 100 gold empties the starting amount, and taking 10 tickets leaves too few
            // for a ticket spin.
            Account(app).TakeGold(100);
            Account(app).TakeTicket(10);
            Open(app, app.router.OpenRoulette());
            app.Tap("PlayGold");
            Assert.Contains("Watch an ad to spin for free?", app.Show());
            app.Tap("Positive");
            app.RunUntil(() => app.sceneName == "StoreGrabScene");
            Assert.Equal(1, (int)Account(app).rouletteSpined.value);
            // The ad spin counts as a spin but leaves the fee at 100.
            Assert.Equal(100, (int)Account(app).spinGoldFee.value);
            app.Tap("Grab");

            app.Tap("PlayTicket");
            Assert.Contains("Not enough tickets", app.Show());
            app.Tap("Positive");
            // A refused ticket spin adds no spin, and confirming the alert switches to the store
            // page.
            Assert.Equal(1, (int)Account(app).rouletteSpined.value);
            Assert.Equal(ScreenType.Store, Menu(app).activeScreen);
        }
    }

    [Fact]
    public void AnAdPricedKnifeCountsDownItsAdsAndIsGrantedOnTheLastOneAndAFacebookOneOpensThePromo()
    {
        using (var app = new AppBoot())
        {
            Open(app, app.router.OpenCollection());
            // Each rewarded ad lowers the count by one, from 3 to 1 after two taps; the third tap
            // grants the knife.
            Assert.Equal("3 ads", Item("knife_ads").m_adsPrice.text);
            TapItem(app, "knife_ads");
            TapItem(app, "knife_ads");
            Assert.Equal("1 ads", Item("knife_ads").m_adsPrice.text);
            Assert.DoesNotContain("knife_ads", Account(app).knives.value);
            TapItem(app, "knife_ads");
            app.Tap("Grab");
            Assert.Contains("knife_ads", Account(app).knives.value);
            Assert.Equal(KnifeState.Revealed, Item("knife_ads").model.state.value);
            // Counts the app log entries for the collection's rewarded ad, one per tap.
            Assert.Equal(3, app.log.Count(l => l == "[Ads] ShowCollectionRewarded"));

            // A knife priced in a Facebook connection opens the promo instead.
            TapItem(app, "knife_facebook");
            // The promo scene opens, and the knife is not granted.
            Assert.Equal("FacebookPromoScene", app.sceneName);
            Assert.DoesNotContain("knife_facebook", Account(app).knives.value);
        }
    }
}
