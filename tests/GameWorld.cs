using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Assets.game;
using Assets.game.app;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.model.shared.award;
using DraneTro.Advertisements;
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Purchasing.Unity;
using DraneTro.Storage;
using DraneTro.Storage.Json;
using DraneTro.Unity;
using D001Tests;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's services registered in the Locator by App's own RegisterCore, RegisterLogic,
/// RegisterInterators, RegisterCommands and InitStore (run on an App that was not started, so no
/// view, scene or Setup chain), over the shipped Resources, a temporary persistent data folder, a
/// recording router, the Unity store over the IAP stand-in (nothing is paid unless the test calls
/// StandInPurchasing.SucceedNextPurchaseForTest) and an ad provider that always shows. Dispose
/// empties the Locator. seed runs on the fresh storages before any logic reads them.
/// </summary>
sealed class GameWorld : IDisposable
{
    readonly UnityScope m_scope = new UnityScope();
    readonly App m_app = (App)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(App));
    public readonly AppSettings app;
    public readonly JsonFileStorage storage;
    public readonly IStorage local = new PlayerPrefsStorage();
    public readonly IConfig config;
    public readonly FakeRouter router = new FakeRouter();
    public readonly UnityStore store;
    public readonly TestAdProvider ads = new TestAdProvider();

    public GameWorld(Action<GameWorld> seed = null)
    {
        StandInPurchasing.ResetForTest();
        ClearLocator();
        Localization.Initialize(Resources.Load<LocalizationSettings>(Defines.System.Localization));
        app = Resources.Load<AppSettings>(Defines.System.App);
        UnityScope.SetField(m_app, "m_app", app);
        UnityScope.SetField(m_app, "m_analytics", Reg<IAnalytics>(new Assets.game.logic.analytics.Dummy.DummyAnalytics()));
        Reg<IAppRouter>(router);

        // The seed writes through storages over the same file and prefs that App's own open next.
        storage = (JsonFileStorage)Call("GetStorage", app);
        if (seed != null) seed(this);
        storage.Save();

        foreach (var step in new[] { "RegisterCore", "RegisterLogic", "RegisterInterators", "RegisterCommands" }) Call(step);
        storage = (JsonFileStorage)Locator.Resolve<IStorage>();
        config = Locator.Resolve<IConfig>();
        store = (UnityStore)Locator.Resolve<IStore>();
        Advertisement.Initialize(new IAdvertisementProvider[] { ads });

        // The store answers its initialization on a later frame.
        Done((Future)Call("InitStore"));
        for (var frame = 0; frame < 10 && !store.isInitialized; frame++) Host.Frame();
        if (!store.isInitialized) throw new InvalidOperationException("store not initialized");
    }

    object Call(string method, params object[] args)
    {
        try
        {
            return typeof(App).GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(m_app, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    static void ClearLocator()
    {
        foreach (var field in typeof(Locator).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            ((System.Collections.IDictionary)field.GetValue(null)).Clear();
    }

    public IAccount account { get { return Locator.Resolve<IAccount>(); } }

    public T Get<T>() { return Locator.Resolve<T>(); }

    /// <summary>Registers a service for this world only; a second one of the type replaces the first.</summary>
    public T Reg<T>(T service)
    {
        if (Locator.TryResolve<T>() != null) Locator.Unregister<T>();
        Locator.Register(service);
        return service;
    }

    public void Dispose()
    {
        ClearLocator();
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
        if (future.isFailed) ExceptionDispatchInfo.Capture(future.error).Throw();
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
