using System;
using System.Collections.Generic;
using System.IO;
using Assets.game;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.ads;
using Assets.game.logic.adSkinnerBox;
using Assets.game.logic.adsStore;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.analytics;
using Assets.game.logic.dropSystem;
using Assets.game.logic.energy;
using Assets.game.logic.itemRepo;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.quests;
using Assets.game.logic.roulette;
using Assets.game.logic.starterpack;
using Assets.game.logic.stats;
using Assets.game.logic.storeRepo;
using Assets.game.logic.tutorial;
using Assets.game.logic.tutorialChapter;
using Assets.game.logic.weekBonus;
using Assets.game.model.adsTimeBonus;
using Assets.game.model.ads;
using Assets.game.model.item;
using Assets.game.model.itemSet;
using Assets.game.model.levels;
using Assets.game.model.quests;
using Assets.game.model.roulette;
using Assets.game.model.shared.award;
using Assets.game.model.starterpack;
using Assets.game.model.store;
using Assets.game.model.weekBonus;
using DraneTro.Advertisements;
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Config.Resources;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Purchasing.Unity;
using DraneTro.Quests;
using DraneTro.Security.Crypt;
using DraneTro.Storage;
using DraneTro.Storage.Json;
using DraneTro.Unity;
using D001Tests;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's services registered in the Locator the way App.RegisterCore/RegisterLogic do, over
/// the shipped Resources (configs and system assets), a temporary persistent data folder, a
/// recording router, the Unity store over the IAP stand-in (nothing is paid unless the test calls
/// StandInPurchasing.SucceedNextPurchaseForTest) and an ad provider that always shows. Dispose
/// unregisters everything. seed runs on the fresh storages before any logic reads them.
/// </summary>
sealed class GameWorld : IDisposable
{
    readonly List<Action> m_unregister = new List<Action>();
    readonly UnityScope m_scope = new UnityScope();
    public readonly AppSettings app;
    public readonly JsonFileStorage storage;
    public readonly IStorage local = new PlayerPrefsStorage();
    public readonly IConfig config = new ResourcesConfig();
    public readonly FakeRouter router = new FakeRouter();
    public readonly UnityStore store = new UnityStore();
    public readonly TestAdProvider ads = new TestAdProvider();

    public GameWorld(Action<GameWorld> seed = null)
    {
        StandInPurchasing.ResetForTest();
        Localization.Initialize(Resources.Load<LocalizationSettings>(Defines.System.Localization));
        Advertisement.Initialize(new IAdvertisementProvider[] { ads });

        app = Reg(Resources.Load<AppSettings>(Defines.System.App));
        Reg(Resources.Load<GameSettings>(Defines.System.Game));
        storage = new JsonFileStorage(Path.Combine(m_scope.dir, app.progressPath), new XorCrypt(app.progressCryptKey));
        Reg<IStorage>(storage);
        Reg(local, Defines.ServiceNames.LocalStorage);
        if (seed != null) seed(this);

        Reg(config);
        Reg<IAnalytics>(new Assets.game.logic.analytics.Dummy.DummyAnalytics());
        Reg<IAppRouter>(router);
        Reg(new Tutorial());
        Reg(new QuestSystem(Resources.Load<QuestSystemSettings>(Defines.System.QuestSystem), storage));

        Reg(new Stats());
        Reg(new ItemRepo(new ItemRepoDef(config.GetRawNode(Defines.Config.items))));
        Reg(new LevelsRepo(new LevelsRepoDef(config.GetRawNode(Defines.Config.Levels))));
        Reg(new Roulette(new RouletteDef(config.GetRawNode(Defines.Config.Roulette))));
        Reg<IAccount>(new LocalAccount(config.GetScriptableObject<LocalAccountSettings>(Defines.Config.Account)));
        Reg<IStore>(store);
        Reg(new TutorialChapterLogic(Locator.Resolve<LevelsRepo>(), Locator.Resolve<IAccount>()));
        Reg(new Ads(new AdsDef(config.GetRawNode(Defines.Config.Ads))));
        Reg<IAwardBuilder>(new DropBuilderContext(app.dropSystem));
        Reg(new StoreRepo(new StoreDef(config.GetRawNode(Defines.Config.Store))));
        Reg(new AdsTimeBonus(new AdsTimeBonusDef(config.GetRawNode(Defines.Config.AdsTimeBonus))));
        Reg(new WeekBonus(new WeekBonusDef(config.GetRawNode(Defines.Config.WeekBonus))));
        Reg(new Starterpack(new StarterpackDef(config.GetRawNode(Defines.Config.Starterpack))));
        Reg(new AdsStore());
        Reg(new Quests(new QuestsDef(config.GetRawNode(Defines.Config.Quests))));
        Reg(new ItemSetsRepo(new ItemSetsDef(config.GetRawNode(Defines.Config.itemSets))));
        Reg(new EnergyLogic(new EnergyDef(config.GetRawNode(Defines.Config.Energy))));
        Reg(new AdSkinnerBox());

        // The store answers its initialization on a later frame.
        Done(store.Initialize(Resources.Load<UnityStoreProductsSettings>(Defines.System.UnityStore)));
        for (var frame = 0; frame < 10 && !store.isInitialized; frame++) Host.Frame();
        if (!store.isInitialized) throw new InvalidOperationException("store not initialized");
    }

    public IAccount account { get { return Locator.Resolve<IAccount>(); } }

    public T Get<T>() { return Locator.Resolve<T>(); }

    /// <summary>Registers a service for this world only; a second one of the type replaces the first.</summary>
    public T Reg<T>(T service)
    {
        if (Locator.TryResolve<T>() != null) Locator.Unregister<T>();
        Locator.Register(service);
        m_unregister.Add(() => { if (Locator.TryResolve<T>() != null) Locator.Unregister<T>(); });
        return service;
    }

    public T Reg<T>(T service, string name)
    {
        try { Locator.Unregister<T>(name); } catch (InvalidOperationException) { }
        Locator.Register(service, name);
        m_unregister.Add(() => Locator.Unregister<T>(name));
        return service;
    }

    public void Dispose()
    {
        m_unregister.Reverse();
        foreach (var action in m_unregister) action();
        StandInPurchasing.ResetForTest();
        m_scope.Dispose();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
    }

    /// <summary>The value of a finished future, or its error thrown.</summary>
    public static T Done<T>(Future<T> future)
    {
        Done((Future)future);
        return future.value;
    }

    /// <summary>Runs frames about in real time (for timers and web requests), for at most 10 s.</summary>
    public static void Done(Future future)
    {
        UnityScope.Await(future, 15, 10000);
        if (future.isFailed) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(future.error).Throw();
    }
}

/// <summary>Answers every alert with the next button set, records what was opened.</summary>
sealed class FakeRouter : IAppRouter
{
    public readonly List<string> log = new List<string>();
    public AlertButton answer = AlertButton.Positive;

    public Future OpenGrab(string title, AwardDef awardDef, bool overlay = true) { log.Add("grab " + title + " " + awardDef); return Future.Value(); }
    public Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null, string negative = null, AlertMode alertMode = AlertMode.Default) { log.Add("alert " + title + ": " + message); return Future.Value(answer); }
    public Future OpenFacebookPromo() { log.Add("facebookPromo"); return Future.Value(); }
    public void OpenNoEnergy() { log.Add("noEnergy"); }
    public Future ShowQuestCompleted() { log.Add("questCompleted"); return Future.Value(); }
    public Future ShowQuestNext() { log.Add("questNext"); return Future.Value(); }
    public Future OpenStore() { log.Add("store"); return Future.Value(); }
    public Future OpenHome() { log.Add("home"); return Future.Value(); }

    public bool RouteBack(IAppScene scene) { throw new NotSupportedException(); }
    public Future<string> InputAlert(string title, string message, string subMessage, string input, string positive = null, string negative = null) { throw new NotSupportedException(); }
    public Future NameInputAlert() { throw new NotSupportedException(); }
    public Future OpenChooseGameControl() { throw new NotSupportedException(); }
    public void OpenAuthors() { throw new NotSupportedException(); }
    public void OpenSettings() { throw new NotSupportedException(); }
    public Future OpenSets() { throw new NotSupportedException(); }
    public Future OpenCollection() { throw new NotSupportedException(); }
    public Future OpenRoulette() { throw new NotSupportedException(); }
    public void OpenLevelInfo(LevelInfoBundle bundle) { throw new NotSupportedException(); }
    public Future OpenPlayground(SingleGameBundle bundle) { throw new NotSupportedException(); }
    public void OpenGameResult(GameResultBundle bundle) { throw new NotSupportedException(); }
    public Future OpenStarterpack() { throw new NotSupportedException(); }
    public Future<int?> OpenRateUs() { throw new NotSupportedException(); }
    public Future OpenWeekBonus() { throw new NotSupportedException(); }
    public Future OpenLevelsMap() { throw new NotSupportedException(); }
    public void OpenPvpLock() { throw new NotSupportedException(); }
    public Future OpenPvpChooseMode() { throw new NotSupportedException(); }
    public void OpenPvpGameResult(PvpGameResultBundle bundle) { throw new NotSupportedException(); }
    public Future OpenPvpPlayground(PvpGameBundle bundle) { throw new NotSupportedException(); }
    public Future OpenPvpGame(PvpGameBundle bundle) { throw new NotSupportedException(); }
}

/// <summary>An ad network whose ads always load and reward; counts what it showed.</summary>
sealed class TestAdProvider : IAdvertisementProvider
{
    public readonly List<string> shown = new List<string>();
    public string Name { get { return "test"; } }
    public Future Initialize() { return Future.Value(); }
    public Future ShowBanner(string placement) { shown.Add("banner " + placement); return Future.Value(); }
    public Future HideBanner(BannerHideOptions options) { return Future.Value(); }
    public Future ShowRewarded(string placement) { shown.Add("rewarded " + placement); return Future.Value(); }
    public Future ShowInterstitial(string placement) { shown.Add("interstitial " + placement); return Future.Value(); }
}
