/*
 * Builds and starts the whole game from a single router. The constructor sets up analytics,
 * resources, localization, global error hooks and the preloader screen. It then starts a
 * sequential future chain, Setup, that registers core services and game logic in the Locator,
 * initialises the store and ads, and builds the shared UI. Finally it opens either the first level
 * or the main menu. Later steps read fields that earlier steps assign, so the chain's order is
 * required. After startup the class handles unhandled exceptions, app pause and quit, local
 * notifications and restored purchases.
 */
namespace Assets.game.app
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SimpleAndroidNotifications;
	using DraneTro.Async;
	using DraneTro.Advertisements;
	using DraneTro.Advertisements.Providers;
	using DraneTro.Audio;
	using DraneTro.Config;
	using DraneTro.Config.Resources;
	using DraneTro.Localization;
	using DraneTro.Purchasing;
	using DraneTro.Purchasing.Unity;
	using DraneTro.Quests;
	using DraneTro.Security.Crypt;
	using DraneTro.Signals;
	using DraneTro.Storage;
	using DraneTro.Storage.Json;
	using DraneTro.Unity;
	using DraneTro.Arch.View;
	using DraneTro.resources;
	using Assets.game.logic;
	using Assets.game.logic.ads;
	using Assets.game.logic.account;
	using Assets.game.logic.account.local;
	using Assets.game.logic.adSkinnerBox;
	using Assets.game.logic.adsStore;
	using Assets.game.logic.adsTimeBonus;
	using Assets.game.logic.analytics;
	using Assets.game.logic.analytics.AppMetrica;
	using Assets.game.logic.analytics.appsFlyer;
	using Assets.game.logic.analytics.facebook;
	using Assets.game.logic.analytics.firebase;
	using Assets.game.logic.analytics.UnityAnalytics;
	using Assets.game.logic.dropSystem;
	using Assets.game.logic.energy;
	using Assets.game.logic.facebook;
	using Assets.game.logic.itemRepo;
	using Assets.game.logic.itemsSetsRepo;
	using Assets.game.logic.levelsRepo;
	using Assets.game.logic.quests;
	using Assets.game.logic.rateUs;
	using Assets.game.logic.roulette;
	using Assets.game.logic.server;
	using Assets.game.logic.stats;
	using Assets.game.logic.starterpack;
	using Assets.game.logic.storeRepo;
	using Assets.game.logic.tutorial;
	using Assets.game.logic.tutorialChapter;
	using Assets.game.logic.weekBonus;
	using Assets.game.model.adsTimeBonus;
	using Assets.game.model.ads;
	using Assets.game.model.facebookPromo;
	using Assets.game.model.item;
	using Assets.game.model.itemSet;
	using Assets.game.model.levels;
	using Assets.game.model.quests;
	using Assets.game.model.roulette;
	using Assets.game.model.shared.award;
	using Assets.game.model.store;
	using Assets.game.model.starterpack;
	using Assets.game.model.weekBonus;
	using Assets.game.scenes;
	using Assets.game.scenes.commands;
	using Assets.game.scenes.interators;
	using Assets.game.scenes.mainScrollView;
	using Assets.game.views.ad;
	using Assets.game.views.currencies;
	using Assets.game.views.preloader;
	using Assets.game.views.footerPanel;
	using Assets.game.commands;
	using OEPFramework;
	using UnityEngine;

	class App
	{
		/// <summary>
		/// Preloader progress on a 0–100 scale. It starts at 0, SetProgress writes to it, and the
		/// preloader view model reads it.
		/// </summary>
		DraneTro.Async.IMutableAtom<int> m_progressAtom = DraneTro.Async.Atom.Value(0);

		AppRouter m_router;

		AppContext m_context;

		LevelsRepo _levelsRepo;

		AppSettings m_app = null;

		IServer m_server 		= null;
		IConfig m_config 		= null;
		IStorage m_storage 		= null;
		Tutorial m_tutorial 	= null;
		QuestSystem m_questSystem 	= null;
		Stats 			m_stats 			= null;
		StoreRepo 		m_storeRepo 		= null;
		IStore 			m_store 			= null;
		IAccount 		m_account 			= null;
		AdsTimeBonus 	m_adsTimeBonus 		= null;
		Ads 			m_ads 				= null;
		Starterpack 	m_starterpack 		= null;
		WeekBonus 		m_weekBonus 		= null;
		IAnalytics 		m_analytics 		= null;
		EnergyLogic		m_energyLogic 	= null;
		Roulette		m_roulette 		= null;

		CanvasContentDriver m_canvasContentDriver = null;

		PreloaderView m_view = null;

		/// <summary>
		/// Non-null only while the ad overlay is on screen. The pre- and post-ad hooks in
		/// ConstructApp set and clear it.
		/// </summary>
		AdView m_adView = null;

		// constructor

		public App(AppRouter router)
		{
			// Analytics is created and registered before LogStartupStep runs, because every
			// startup step is reported through m_analytics.
			m_router = router;

			m_app = Resources.Load<AppSettings>(Defines.System.App);

			Locator.Register(m_analytics = GetAnalytics());

			LogStartupStep("ctor");

			Locator.Register(new ResourcesService(m_app.resourceAtlases));

			// The canvas driver must be found before any UIViews.Resolve call, because it supplies
			// the UI root transform. The banner starts hidden until the ads logic decides
			// otherwise.
			m_canvasContentDriver = UnityEngine.Object.FindObjectOfType<CanvasContentDriver>();
			m_canvasContentDriver.bannerVisible = false;
			UIViews.root = m_canvasContentDriver.transform;

			Localization.Initialize(Resources.Load<LocalizationSettings>(Defines.System.Localization));

			// Both hooks send failures to HandleError: errors from futures that nobody observed,
			// and exceptions that reach the AppDomain.
			DraneTro.Async.Future.UnobservedError += OnFutureUnhandledException;
			AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;

			// With false, every notification method only cancels by id, so it is safe to call this
			// before the energy, ads-bonus and week-bonus logic exist.
			RegisterNotifications(false);

			LogStartupStep("resolve_preloader");
			m_analytics.TrackScreenOpen("LoadAfterLogoScreen");
			m_view = UIViews.Resolve<PreloaderView, IPreloaderViewModel>(
				Defines.UI.Preloader,
				new PreloaderViewModel {
					progress = m_progressAtom
				}
			);
			// The preloader is shown before Setup starts, so progress updates have somewhere to
			// render.
			m_view.Show();
			m_view.ShowLoading();

			Setup();
		}

		void LogStartupStep(string stepName, string substep = null)
		{
			m_analytics.StartupStep(stepName, substep);
		}

		void Setup()
		{
			// Each Then waits for the previous step. RegisterLogic reads m_config from
			// RegisterCore, InitStore needs m_store from RegisterLogic, RegisterCommands needs
			// m_context, and ConstructApp uses nearly every field. Progress climbs through 10, 20,
			// 30, 40, 60, 70 and 80, and menu loading covers 80 to 90.
			DraneTro.Async.Future
				.Value()
				.Then(() => LogStartupStep("init_audio"))
				.Then(() => SetProgress(10))
				.Then(() => InitAudio())
				.Then(() => Audio.GetPlayer(Defines.Audio.MENU_THEME).Play())
				.Then(() => LogStartupStep("reg_core"))
				.Then(() => SetProgress(20))
				.Then(() => RegisterCore())
				.Then(() => LogStartupStep("init_ads_service"))
				.Then(() => LogStartupStep("setup_hockeyapp"))
				.Then(() => SetProgress(30))
				.Then(() => LogStartupStep("check_updates"))
				.Then(() => SetProgress(40))
				.Then(() => CheckForUpdates())
				.Then(() => LogStartupStep("connect_services"))
				.Then(() => SetProgress(60))
				.Then(() => ConnectToServices())
				.Then(() => LogStartupStep("reg_logic"))
				.Then(() => SetProgress(70))
				.Then(() => RegisterLogic())
				.Then(() => LogStartupStep("init_store"))
				.Then(() => InitStore())
				.Then(() => InitAds())
				.Then(() => LogStartupStep("reg_commands"))
				.Then(() => RegisterInterators())
				.Then(() => RegisterCommands())
				.Then(() => SetProgress(80))
				.Then(() => LogStartupStep("construct_app"))
				.Then(() => ConstructApp());
		}

		DraneTro.Async.Future<AlertButton> AlertDlcAvailable()
		{
			string title 	= Localization.Localize("DLC_AVAILABLE_TITLE");
			string desc 	= Localization.Localize("DLC_AVAILABLE_DESC");
			string yes 		= Localization.Localize("DLC_AVAILABLE_OK");
			string no 		= Localization.Localize("DLC_AVAILABLE_NO");

			return m_router.Alert(title, desc, false, yes, no);
		}

		DraneTro.Async.Future AlertNoInternetWithRetry()
		{
			string title 				= Localization.Localize("BUNDLES_NOINTERNET_TITLE");
			string desc 				= Localization.Localize("BUNDLES_NOINTERNET_DESC");
			string okretry_button 		= Localization.Localize("BUNDLES_NOINTERNET_OKRETRY");
			string okexit_button 		= Localization.Localize("BUNDLES_NOINTERNET_OKEXIT");
			// Any answer other than Positive quits the application and returns Future.Infitite()
			// instead of a completed future. A Positive answer returns a completed future, so the
			// caller's chain continues.
			return m_router.Alert(title, desc, false, okretry_button, okexit_button).Then(b => {
				if (b != AlertButton.Positive) {
					UnityEngine.Application.Quit();
					return DraneTro.Async.Future.Infitite();
				}
				return DraneTro.Async.Future.Value();
			});
		}

		/// <summary>
		/// Storage and config are registered before the tutorial and quest system, and the quest
		/// system receives m_storage directly. AppContext is created last because it takes this App
		/// instance.
		/// </summary>
		void RegisterCore()
		{
			Locator.Register<AppSettings>(m_app);

			Locator.Register(Resources.Load<GameSettings>(Defines.System.Game));

			// The encrypted progress file is registered by type, and PlayerPrefs storage is
			// registered under a separate service name, so both IStorage instances can be
			// resolved.
			Locator.Register(m_storage = GetStorage(m_app));
			Locator.Register(GetLocalStorage(), Defines.ServiceNames.LocalStorage);

			Locator.Register(m_server = GetServer(m_app));

			Locator.Register(m_config = GetConfig(m_app));

			InitializeAdvertisement(m_app);

			Locator.Register(m_tutorial = GetTutorial());

			Locator.Register(m_questSystem = GetQuestSystem(m_storage));

			Locator.Register<IAppContext>(m_context = new AppContext(this));
		}

		static IStore GetStore()
		{
			return new UnityStore();
		}

		static AdsStore GetAdsStore()
		{
			return new AdsStore();
		}

		static QuestSystem GetQuestSystem(IStorage storage)
		{
            var settings = Resources.Load<QuestSystemSettings>(Defines.System.QuestSystem);
			return new QuestSystem(settings, storage);
		}

		static IAnalytics GetAnalytics()
		{
			// Six analytics back ends are wrapped in one MultiAnalytics, so each Track call site
			// uses a single IAnalytics.
			var analytics = new List<IAnalytics>();

			analytics.Add(new AppMetricaAnalytics());
			analytics.Add(new UnityAnalytics());
			analytics.Add(new FirebaseAnalytics());
			analytics.Add(new GameAnalyticsWrapper());
			analytics.Add(new FacebookAnalytics());
			analytics.Add(new AppsFlyerAnalytics());

			return new MultiAnalytics(analytics);
		}

		DraneTro.Async.Future CheckForUpdates()
		{
			// The version check runs detached. The method returns a completed future at once, so
			// startup does not wait on the network, and any failure is only logged by the final
			// Catch.
			Future
				.Value()
				.Then(() => WebApi.GetString(m_app.serverVersionUrl))
				.Catch<HttpWebException>(ex => {
					// HTTP failures are logged only outside the editor. Both catch handlers return
					// null, so the parse step falls back to the cached version.
					if (!Application.isEditor)
						Debug.LogErrorFormat("CheckForUpdates: server unavailable ({0}: {1})", ex.Url, ex.Message);
					return null;
				})
				.Catch<WebException>(ex => null)
				.Then(serverVersionString => Future.Sync<AppVersionInfo>(() => {
					AppVersionInfo versionInfo;
					// A successful parse of the server string is cached in PlayerPrefs. Otherwise
					// the last cached string is tried, and if that also fails the build version
					// falls back to 0 with the label "default".
					if (AppVersionInfo.TryParse(serverVersionString, out versionInfo)) {
						PlayerPrefs.SetString("WebConfig.version", serverVersionString);
						return versionInfo;
					} else {
						var cachedString = PlayerPrefs.GetString("WebConfig.version", null);
						if (AppVersionInfo.TryParse(cachedString, out versionInfo))
							return versionInfo;
						return new AppVersionInfo(0, "default");
					}
				}))
				.Then(versionInfo => new CheckForUpdatesCommand(m_router, m_app.applicationBuild, m_app.updateLink).Execute(versionInfo.buildVersion))
				.Catch(Debug.LogException);
			return Future.Value();
		}

		DraneTro.Async.Future CheckProgressChangedOnServer()
		{
			// The alert only appears when the server reports changed user data. Positive downloads
			// the server's copy, and any other answer uploads the local data instead.
			if (!m_server.isUserDataChangedOnServer)
				return Future.Value();

			var title = Localization.Localize("RESTOREPROGRESS_TITLE");
			var desc = Localization.Localize("RESTOREPROGRESS_DESC");
			var okButton = Localization.Localize("RESTOREPROGRESS_OK");
			var noButton = Localization.Localize("RESTOREPROGRESS_NO");

			return m_router.Alert(title, desc, false, okButton, noButton)
				.Then(button => {
					if (button == AlertButton.Positive) {
						return m_server.DownloadUserData();
					} else {
						return m_server.UploadUserData();
					}
				});
		}

		static IStorage GetStorage(AppSettings app)
		{
			var path = Application.persistentDataPath;
			// A slash is added only when missing, so a root of "root" or "root/" with a
			// progressPath of "p" both give "root/p".
			if (!path.EndsWith("/"))
				path += "/";
			path += app.progressPath;
			return new JsonFileStorage(path, new XorCrypt(app.progressCryptKey));
		}

		static IStorage GetLocalStorage()
		{
			return new PlayerPrefsStorage();
		}

		static IConfig GetConfig(AppSettings app)
		{
			return new ResourcesConfig();
		}

		DraneTro.Async.Future ConnectToServices()
		{
			return DraneTro.Async.Future.Value();
		}

		DraneTro.Async.Future InitAudio()
		{
			return
				DraneTro.Async.Future.Run(() => {
					var events = Defines.Audio.PATHES
						.Select(path => Resources.Load<AudioEvent>(path))
						.ToArray();
					Audio.Init(events);
				});
		}

		DraneTro.Async.Future InitAds()
		{
			// Every processed ad request is forwarded to analytics. The lambda stays subscribed
			// for the life of the process.
			Advertisement.AdRequestProcessed += (statistic => m_analytics.TrackAd(statistic));

			return DraneTro.Async.Future.Value();
		}

		DraneTro.Async.Future ShowInterstitialAd()
		{
			return DraneTro.Async.Future.Value();
		}

		DraneTro.Async.Future AlertAdsInfo()
		{
			var title = Localization.Localize("ADSINFO_TITLE");
			var desc = Localization.Localize("ADSINFO_DESC", "appname", Application.productName);
			var okButton = Localization.Localize("ADSINFO_OK");

			return m_router.Alert(title, desc, false, okButton, null, AlertMode.Ads);
		}

		// static

		static void InitializeAdvertisement(AppSettings app)
		{
			// Advertisement receives the AdMob provider first and the Unity Ads provider second.
			var providers = new IAdvertisementProvider[] {
				GetAdmobAdvertisementProvider(app),
				GetUnityAdsAdvertisementProvider(app)
			};

			Advertisement.Initialize(providers);
		}

		static IAdvertisementProvider GetAdmobAdvertisementProvider(AppSettings app)
		{
			// The AdMob provider is given one banner unit, one interstitial unit and the rewarded
			// unit ids from AppSettings. Both providers take their test mode from isAdsTesting.
			return new AdmobAdvertisementProviderV2(app.admobAppID, new AdMobSettings() { BannerUnitId = app.admobBannerAdUnitID, InterstitialUnitId = app.admobInerstitialAdUnitID, RewardedUnitIds = app.admobRewardedAdUnitID, TestMode = isAdsTesting() });
		}

		static IAdvertisementProvider GetUnityAdsAdvertisementProvider(AppSettings app)
		{
			return new UnityAdsAdvertisementProvider(app.unityAdsAppId, isAdsTesting());
		}

		static IAdvertisementProvider GetEmptyAdvertisementProvider(AppSettings app)
		{
			return new EmptyAdvertisementProvider();
		}

		static bool isAdsTesting()
		{
			return false;
		}

		static IServer GetServer(AppSettings app)
		{
			return new OfflineServer(app.serverApiUrl, app.serverCryptKey, 5);
		}

		void RegisterLogic()
		{
			// Registration order matters where a constructor resolves from the Locator.
			// TutorialChapterLogic resolves LevelsRepo and IAccount, so both must already be
			// registered on the lines above it.
			Locator.Register(m_stats = new Stats());

			Locator.Register(GetItemRepo(m_config));
			Locator.Register(_levelsRepo = GetLevelsRepo(m_config));
			Locator.Register(m_roulette = GetRoulette(m_config));
			Locator.Register(m_account = GetAccount(m_config));
			Locator.Register(m_store = GetStore());
			Locator.Register(new TutorialChapterLogic(Locator.Resolve<LevelsRepo>(), Locator.Resolve<IAccount>()));
			Locator.Register(m_ads = GetAds(m_config));
			Locator.Register<IAwardBuilder>(new DropBuilderContext(m_app.dropSystem));
			Locator.Register(m_storeRepo = GetStoreRepo(m_config));
			Locator.Register(m_adsTimeBonus = GetAdsTimeBonus(m_config));
			Locator.Register(m_weekBonus = GetWeekBonus(m_config));
			Locator.Register(m_starterpack = GetStarterpack(m_config));
			Locator.Register(GetAdsStore());
			Locator.Register(GetQuests(m_config));
			Locator.Register(GetRateUs());
			Locator.Register(GetItemSetsRepo(m_config));
			Locator.Register(m_energyLogic = GetEnergy(m_config, m_storage));
			Locator.Register(new FacebookLogic());
			// The Facebook promo definition is built straight from its raw config node, without a
			// repo wrapper.
			Locator.Register(new FacebookPromoDef(m_config.GetRawNode(Defines.Config.FacebookPromo)));
			Locator.Register(new AdSkinnerBox());
		}

		static WeekBonus GetWeekBonus(IConfig config)
		{
			var node = config.GetRawNode(Defines.Config.WeekBonus);
			var def = new WeekBonusDef(node);
			return new WeekBonus(def);
		}

		static Starterpack GetStarterpack(IConfig config)
		{
			var node = config.GetRawNode(Defines.Config.Starterpack);
			var def = new StarterpackDef(node);
			return  new Starterpack(def);
		}

		static StoreRepo GetStoreRepo(IConfig config)
		{
			var node = config.GetRawNode(Defines.Config.Store);
			var def = new StoreDef(node);
			return new StoreRepo(def);
		}

		static ItemRepo GetItemRepo(IConfig config)
		{
			var node = config.GetRawNode(Defines.Config.items);
			var def = new ItemRepoDef(node);
			return new ItemRepo(def);
		}

		static ItemSetsRepo GetItemSetsRepo(IConfig config)
		{
			RawNode node = config.GetRawNode(Defines.Config.itemSets);
			ItemSetsDef def = new ItemSetsDef(node);
			return new ItemSetsRepo(def);
		}

		static LevelsRepo GetLevelsRepo(IConfig config) 
		{
			var node = config.GetRawNode(Defines.Config.Levels);
			var def = new LevelsRepoDef(node);
			return new LevelsRepo(def);
		}

		static IAccount GetAccount(IConfig config)
		{
			var settings = config.GetScriptableObject<LocalAccountSettings>(Defines.Config.Account);
			return new LocalAccount(settings);
		}

		static Ads GetAds(IConfig config)
		{
			var node = config.GetRawNode(Defines.Config.Ads);
			var def = new AdsDef(node);
			return new Ads(def);
		}

		static Tutorial GetTutorial()
		{
			return new Tutorial();
		}

		static RateUs GetRateUs()
		{
			return new RateUs();
		}

		static Quests GetQuests(IConfig config) {
			var node = config.GetRawNode(Defines.Config.Quests);
			var def = new QuestsDef(node);
			return new Quests(def);
		}

		static AdsTimeBonus GetAdsTimeBonus(IConfig config)
		{
			var node = config.GetRawNode(Defines.Config.AdsTimeBonus);
			var def = new AdsTimeBonusDef(node);
			return new AdsTimeBonus(def);
		}

		void RegisterInterators()
		{
			Locator.Register(new SetsInteractor());
		}

		static Roulette GetRoulette(IConfig config)
		{
			var node = config.GetRawNode(Defines.Config.Roulette);
			var def = new RouletteDef(node);
			return new Roulette(def);
		}

		static EnergyLogic GetEnergy(IConfig config, IStorage storage)
		{
			var node = config.GetRawNode(Defines.Config.Energy);
			var def = new EnergyDef(node);
			return new EnergyLogic(def);
		}

		void RegisterCommands()
		{
			m_context.RegisterCommandHandlers();
		}

		DraneTro.Async.Future InitStore()
		{
			// Each purchase is reported to analytics with its alias, product id, localized price
			// and ISO currency code. Restored purchases go to OnProductRestored.
			m_store.ProductPurchased += info => m_analytics.Purchase(new AnalyticsProductInfo(info.ProductAlias, info.ProductId, info.LocalizedPrice, info.IsoCurrencyCode));
			m_store.ProductRestored += OnProductRestored;

			var unityStore = m_store as UnityStore;
			// Only an uninitialised UnityStore is initialised with the product settings asset. Any
			// other store, or one already initialised, yields a completed future.
			if (unityStore != null && !unityStore.isInitialized) {
				var productsSettings = Resources.Load<UnityStoreProductsSettings>(Defines.System.UnityStore);
				return unityStore.Initialize(productsSettings);
			} else {
				return DraneTro.Async.Future.Value();
			}
		}

		public CurrenciesModel currenciesModel { get; private set; }

		public CurrenciesView currenciesView { get; private set; }

		public FooterPanelView footerPanelView { get; private set; }

		DraneTro.Async.Future ConstructApp()
		{
			return
				DraneTro.Async.Future.Run(() => {
					// Roulette item amounts are recalculated from the account's spin fee in gold
					// before any roulette UI is built.
					m_roulette.UpdateItemsAmounts((int)m_account.spinGoldFee.value);

					currenciesModel = new CurrenciesModel(AddCurrency) {
						onBackClick = GameLoop.Back,
						onSettingsClick = () => m_router.OpenSettings()
					};

					currenciesView = UIViews.Resolve<CurrenciesView, ICurrenciesModel>(Defines.UI.Currencies, currenciesModel);
					currenciesView.Show();

					var prePoppingHook = new Func<DraneTro.Async.Future>(() => {
						// The guard keeps the hook from creating a second overlay if it runs while
						// one is already showing.
						if (m_adView != null)
							return DraneTro.Async.Future.Value();

						m_adView = UIViews.Resolve<AdView, AdViewModel>(Defines.UI.Ad, AdViewModel.Instance);
						return m_adView.Show();
					});

					var postPoppingHook = new Func<DraneTro.Async.Future>(() => {
						if (m_adView == null)
							return DraneTro.Async.Future.Value();

						// The view is dropped and the field cleared, so the next ad gets a fresh
						// overlay from the pre hook.
						m_adView.HideAndDrop();
						m_adView = null;
						return DraneTro.Async.Future.Value();
					});

					// The same pre and post hooks wrap both interstitial and rewarded ads, so one
					// overlay implementation serves both.
					Advertisement.SetPreInterstitialHook(prePoppingHook);
					Advertisement.SetPostInterstitialHook(postPoppingHook);
					Advertisement.SetPreRewardedHook(prePoppingHook);
					Advertisement.SetPostRewardedHook(postPoppingHook);
					Advertisement.SetNoFillRewardedHook(() => {
						var title = Localization.Localize("NO_ADS_AVAILABLE_TITLE");
						var desc = Localization.Localize("NO_ADS_AVAILABLE_DESC");
						var okButton = Localization.Localize("NO_ADS_AVAILABLE_OK");
						return m_router.Alert(title, desc, true, okButton, null);
					});

					footerPanelView = UIViews.Resolve<FooterPanelView, IFooterPaneModel>(
						Defines.UI.FooterPanel,
						new FooterPanelModel() {
							onShopClick = () => m_router.OpenStore(),
							onCollectionClick = () => m_router.OpenCollection(),
							onPlayClick = () => m_router.OpenHome(),
							onSetsClick = () => m_router.OpenSets(),
							onRouletteClick = () => m_router.OpenRoulette(),
							newSets = Atom.Func<string>(() => {
								// The sets badge is empty when the count is zero; otherwise it
								// shows the number, for example "2".
								var interactor = DraneTro.Unity.Locator.Resolve<SetsInteractor>();
								int count = interactor.newItemSets.value;
								return count == 0 ? string.Empty : count.ToString();
							}),
							canSpin = Atom.Func<string>(()=>{
								var timer = new TimerAtom(60f);
								timer.Get();

								//+spins
								var spins = (int)m_account.canSpinCount.value + (m_ads.IsRouletteRewardedReady? 1 : 0);

								return spins == 0 ? string.Empty : spins.ToString();
							}),
							newBonus = Atom.Func<bool>(()=>m_adsTimeBonus.hasBonus.value)
						}
					);

					m_context.SetActiveFooter(true);

					// Before every root screen change the banner state is rechecked, and the
					// canvas layout follows m_ads.isBannerVisible.
					m_router.beforeRootChanged += () => {
						m_ads.CheckBanner();
						m_canvasContentDriver.bannerVisible = m_ads.isBannerVisible;
					};
				})
				.Then(() => LogStartupStep("pre_show_inter_ads"))
				.Then(() => ShowInterstitialAd())
				.Then(() => {
					LogStartupStep("load_menu");
					// On the first launch the StartFromGame tutorial is marked complete before
					// anything opens, so later launches go to the menu. If the first level of the
					// first chapter has no saved account data, that level opens directly. This
					// needs at least one chapter with at least one level.
					if (!m_tutorial.Get(Defines.Tutorial.StartFromGame).completed) {
						m_tutorial.Get(Defines.Tutorial.StartFromGame).Complete();
						var level = _levelsRepo.GetChapters()[0].levels[0];
						if (m_account.GetDataForLevel(level.key) == null) {
							return m_router.OpenPlayground(new SingleGameBundle(level, 1));
						}
					}
					// Menu loading progress p maps onto 80–90; for example, p of 0.5 gives 80 + 5
					// = 85.
					return m_router.OpenMainMenuInternal(new ProgressHandler((p, msg) => SetProgress(Mathf.RoundToInt(80.0f + p * 10.0f))), ScreenType.Home);
				})
				.Then(() => {
					m_stats.Start();

					// Lifecycle handlers are connected only after the menu is open, because they
					// use m_stats, m_storage and the bonus logic that are all set by then.
					Engine.applicationQuit.Connect(OnApplicationQuit);
					Engine.applicationPause.Connect(OnApplicationPause);

					m_view.HideAndDrop();

					DraneTro.ActionExtensions.TryInvoke(m_router.appLoaded);
					LogStartupStep("open_menu");
				});
		}

		void OnDomainUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
		{
			// If ExceptionObject is not an Exception, the as cast yields null and HandleError
			// finds no handler, so nothing happens.
			HandleError(e.ExceptionObject as Exception);
		}

		void OnFutureUnhandledException(System.Exception ex)
		{
			HandleError(ex);
		}


		bool TryHandle<TException>(Exception ex, Func<TException, bool> handler)
			where TException : Exception
		{
			// Returns false when ex is not a TException or when the handler declines. Either case
			// lets HandleError try the next handler.
			var e = ex as TException;
			return e != null && handler(e);
		}

		void HandleError(Exception ex)
		{
			// Specific types are tried before the general Exception handler. A StoreException
			// whose error is not handled returns false and falls through to the later checks,
			// ending in the generic error alert. Types derived from InvalidOperationException,
			// such as ObjectDisposedException, get the toast path.
			if (TryHandle<NoEnoughtGoldException>(ex, HandleNoEnoughtGoldException)		||
				TryHandle<NoEnoughtTicketException>(ex, HandleNoEnoughtTicketException) ||
				TryHandle<AtomCorruptedException>(ex, HandleAtomCorruptedException)		||
				TryHandle<StoreException>(ex, HandleStoreException)						||
				TryHandle<OperationCanceledException>(ex, HandleOperationCanceledException) ||
				TryHandle<InvalidOperationException>(ex, HandleInvalidOperationException)) {
			} else if (TryHandle<Exception>(ex, HandleException)) {
			}
		}

		bool HandleAtomCorruptedException(AtomCorruptedException ex)
		{
			Debug.LogException(ex);

			var title = Localization.Localize("ERROR_TITLE");
			// The alert has only a "Quit" button, and the application quits whichever button
			// resolves the alert.
			var desc = Localization.Localize("ERROR_DESC", "message", "Game data was corrupted by external program");

			m_router.Alert(title, desc, false, null, "Quit").Then(b => Application.Quit());
			return true;
		}

		bool HandleNoEnoughtGoldException(NoEnoughtGoldException ex)
		{
			var title = Localization.Localize("STORE_NO_GOLD_TITLE");
			var desc = Localization.Localize("STORE_NO_GOLD_MESSAGE");
			var okButton = Localization.Localize("STORE_NO_GOLD_OK");

			m_router.Alert(title, desc, true, okButton);
			return true;
		}

		bool HandleNoEnoughtTicketException(NoEnoughtTicketException ex)
		{
			var title = Localization.Localize("STORE_NO_TICKET_TITLE");
			var desc = Localization.Localize("STORE_NO_TICKET_MESSAGE");
			var okButton = Localization.Localize("STORE_NO_TICKET_OK");
			var noButton = Localization.Localize("STORE_NO_TICKET_NO");

			// Only the Positive button opens the store; the other button just closes the alert.
			m_router.Alert(title, desc, true, okButton, noButton).Then(button => {
					if (button == AlertButton.Positive) m_router.OpenStore();
				});
			return true;
		}

		bool HandleStoreException(StoreException ex)
		{
			// Only the not-initialized, not-available and purchase-failed errors show an alert.
			// Any other StoreError returns false.
			switch (ex.error) {
				case StoreError.StoreNotInitialized:
				case StoreError.StoreNotAvailable: {
					var title = "Store not initialized";
					var desc = Localization.Localize("NO_STORE_CONNECTION_DESC", "social", GetSocialNetworkLocalizedString());
					var okButton = Localization.Localize("NO_STORE_CONNECTION_OK");
					m_router.Alert(title, desc, true, okButton, null);
					return true;
				}
				case StoreError.PurchaseFailed: {
					var title = Localization.Localize("ERROR_TITLE");
					var desc = Localization.Localize("ERROR_DESC", "message", ex.Message);
					m_router.Alert(title, desc, true, null, null);
					return true;
				}
			}
			return false;
		}

		bool HandleInvalidOperationException(InvalidOperationException ex)
		{
			// The toast needs the UI built by ConstructApp, so before that the exception is only
			// logged.
			if (currenciesView != null)
				m_context.Toast("Operation not available");
			Debug.LogException(ex);
			return true;
		}

		bool HandleOperationCanceledException(OperationCanceledException ex)
		{
			// Cancellations are treated as handled and are neither logged nor shown.
			return true;
		}

		bool HandleException(Exception ex)
		{
			Debug.LogException(ex);

			var title = Localization.Localize("ERROR_TITLE");
			var desc = Localization.Localize("ERROR_DESC", "message", ex.Message);

			// Only the Negative "Quit" button quits; the other button leaves the game running.
			m_router.Alert(title, desc, true, null, "Quit").Then(b => {
					if (b == AlertButton.Negative) Application.Quit();
				});
			return true;
		}

		static string GetSocialNetworkLocalizedString()
		{
			return "[UNKNOWN]";
		}

		void AddCurrency(string name)
		{
			// Tapping a currency does nothing while the store is open. "ticket" opens the store,
			// "energy" opens the no-energy screen, and other names are ignored.
			if (m_router.currentSceneIsStore)
				return;
			switch (name) {
				case "ticket": m_router.OpenStore(); break;
				case "energy": m_router.OpenNoEnergy(); break;
			}
		}

		void OnApplicationQuit(object[] args)
		{
			// On quit, notifications are scheduled, stats stop and progress is saved.
			RegisterNotifications(true);
			m_stats.Stop();
			m_storage.Save();
		}

		void OnApplicationPause(object[] args)
		{
			// args[0] is the pause flag. Pausing schedules notifications and stops stats, resuming
			// cancels them and restarts stats, and storage is saved in both cases.
			var pause = (bool) args[0];

			RegisterNotifications(pause);

			if (pause) m_stats.Stop();
			else m_stats.Start ();

			m_storage.Save();
		}

		void RegisterNotifications(bool on)
		{
			RegisterAdsBonusNotification(on);
			RegisterWeekBonusNotification(on);
			RegisterEnergyFullNotification(on);
		}

		void RegisterEnergyFullNotification(bool on)
		{
			if (on) {
				// Random.Range with int arguments excludes the upper bound, so the key ends in 1
				// or 2.
				var messageKey = "ENERGY_PUSH_ENERGYFULL" + UnityEngine.Random.Range(1, 3);
				var message = Localization.Localize(messageKey);
				var time = m_energyLogic.timeToMax;
				// When timeToMax is null, no energy notification is scheduled.
				if (time != null) {
					RegisterNotification(Defines.Notification.EnergyFull, message, (TimeSpan)time);
				}
			} else {
				CancelNotification(Defines.Notification.EnergyFull);
			}
		}

		void RegisterAdsBonusNotification(bool on)
		{
			if (on) {
				var message = Localization.Localize("NOTIFICATION_BONUS");
				var time = m_adsTimeBonus.timeLeft.value;
				// A zero time left is replaced by five minutes, so the notification is never sent
				// immediately.
				if (time == TimeSpan.Zero) {
					time = TimeSpan.FromMinutes(5);
				}
				RegisterNotification(Defines.Notification.AdsTimeBonusId, message, time);
			} else {
				CancelNotification(Defines.Notification.AdsTimeBonusId);
			}
		}

		void RegisterWeekBonusNotification(bool on)
		{
			// A null time to the next bonus cancels the notification instead. Because of the &&
			// short-circuit, the week bonus is not read when on is false. Day 1 uses the
			// first-bonus text.
			if (on && m_weekBonus.timeToNextBonus.value != null) {
				var message =  m_weekBonus.currentDay.value == 1 ? Localization.Localize("NOTIFICATION_FIRST_DAILY_BONUS") : Localization.Localize("NOTIFICATION_DAILY_BONUS");
				var time = m_weekBonus.timeToNextBonus.value.Value;
				// A zero delay becomes thirty minutes.
				if (time == TimeSpan.Zero) {
					time = TimeSpan.FromMinutes(30);
				}
				RegisterNotification(Defines.Notification.WeekBonusId, message, time);
			} else {
				CancelNotification(Defines.Notification.WeekBonusId);
			}
		}

		static void CancelNotification(int id)
		{
			NotificationManager.Instance.Cancel(id);
		}

		static void RegisterNotification(int id, string message, TimeSpan delay)
		{
			// Each id has its own notification: the title is the product name, the ticker repeats
			// the message, and sound is on while vibration and light are off.
			var p = new NotificationParams ();
			p.Id = id;
			p.Delay = delay;
			p.Title = Application.productName;
			p.Message = message;
			p.Ticker = message;
			p.Sound = true;
			p.Vibrate = false;
			p.Light = false;
			p.SmallIcon = default(NotificationIcon);
			p.SmallIconColor = new Color(0.2f, 0.26666668f, 0.26666668f);
			NotificationManager.Instance.Send (p);
		}

		/// <summary>
		/// Restores arriving from the store use "ROOT" as the parent label for logging. The restore
		/// source is not used.
		/// </summary>
		void OnProductRestored(ProductInfo product, ProductRestoreSource source) => OnProductRestored("ROOT", product.ProductAlias);

		void OnProductRestored(string parent, string productId)
		{
			// Ads are disabled for any restore, before the id is checked. This includes each
			// recursive award restore, so a starterpack with two awards calls DisableAds three
			// times.
			m_account.DisableAds();

			if (string.IsNullOrWhiteSpace(productId)) {
				Debug.LogError($"Trying to restore NULL product at {parent}");
				return;
			}

			// The product type from the store repo chooses the award. Unknown types grant nothing.
			switch (m_storeRepo.GetProductType(productId))
			{
				case "knife": {
					new GrantAwardCommand(AwardDef.NewKnifeAward(productId)).Execute();
					break;
				}

				case "character": {
					new GrantAwardCommand(AwardDef.NewCharacterAward(productId)).Execute();
					break;
				}

				case "box": {
					new GrantAwardCommand(AwardDef.NewBoxAward(productId)).Execute();
					break;
				}

				case "level": {
					new GrantAwardCommand(AwardDef.NewLevelAward(productId)).Execute();
					break;
				}

				case "starterpack": {
					var awards = m_starterpack.GetItem(productId).awards;
					// Each starterpack award is restored recursively by its award key, with the
					// starterpack id passed as parent for the empty-id log message.
					for (int i = 0; i < awards.Length; i++) {
						var award = awards[i];
						OnProductRestored(productId, award.awardKey);
					}
					break;
				}
			}
		}

		private void SetProgress(int progress)
		{
			m_progressAtom.value = progress;
		}
	}
}
