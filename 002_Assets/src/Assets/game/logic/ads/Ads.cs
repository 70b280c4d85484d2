/*
 * Decides whether ads may appear and shows them through the Advertisement API. The constructor
 * gives an AdsEngine two things: int getters for session stats, the roulette spin fee and the
 * purchase count, and a rule list from AdsDef for each action key. Banner visibility and the
 * interstitial ask the engine, via CheckActions, whether every rule for their key passes. After an
 * ad's future completes, the continuation calls UseActions on the matching key so rules with
 * state, such as interval timers or restarting counters, can record the use. Each readiness
 * property returns true, either through the two helpers or directly.
 */
namespace Assets.game.logic.ads {
	using model.ads;
	using DraneTro.Logging;
	using DraneTro.Advertisements;
	using DraneTro.Async;
	using DraneTro.Storage;
	using DraneTro.Unity;
	using DraneTro.Purchasing;
	using account;
	using UnityEngine;
	using stats;
	using tutorialChapter;

	public class Ads {
		private static readonly ILog m_log = LogManager.GetLogger(typeof(Ads));
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		private readonly IStore m_store = Locator.Resolve<IStore>();
		private readonly Stats m_stats = Locator.Resolve<Stats>();
		private readonly TutorialChapterLogic m_tutorialChapterLogic = Locator.Resolve<TutorialChapterLogic>();
		private readonly GameSettings _gameSettings = Locator.Resolve<GameSettings>();

		/// <summary>
		/// Keys for the engine's rule lists. The same string is passed to CheckActions and
		/// UseActions, and it appears as the caller in each rule's "locked by" log line.
		/// </summary>
		private static class ACTIONS {
			public const string BANNER = "banner";

			public static class INTERSTITIAL {
				public const string GAME = "game_interstitial";
			}

			public static class REWARDED {
				public const string GAME = "game_rewarded";
				public const string GAME_RELIVE = "game_relive_rewarded";
				public const string ROULETTE = "roulette_rewarded";
				public const string COLLECTION = "collection_rewarded";
				public const string DAILYBONUS = "dailybonus_rewarded";
			}
		}

		/// <summary>
		/// Both helpers ignore their arguments and return true.
		/// </summary>
		private bool IsRewardedReady(string placement, string action) => true;
		private bool IsInterstitialReady(string placement, string action) => true;
		public bool IsGameDoubleRewardedReady { get { return IsRewardedReady(Defines.AdPlacement.GameDouble, ACTIONS.REWARDED.GAME); } }
		public bool IsGameReliveRewardedReady { get { return IsRewardedReady(Defines.AdPlacement.GameRelive, ACTIONS.REWARDED.GAME_RELIVE); } }
		public bool IsRouletteRewardedReady => true;
		public bool IsCollectionRewardedReady { get { return IsRewardedReady(Defines.AdPlacement.Collection, ACTIONS.REWARDED.COLLECTION); } }
		public bool IsAdsTimeBonusRewardedReady { get { return IsRewardedReady(Defines.AdPlacement.DailyBonus, ACTIONS.REWARDED.DAILYBONUS); } }
		public bool IsChestRewardedReady { get { return IsRewardedReady(Defines.AdPlacement.Roulette, ACTIONS.REWARDED.GAME); } }
		public bool IsGameInterstialReady { get { return IsInterstitialReady(Defines.AdPlacement.Interstitial, ACTIONS.INTERSTITIAL.GAME); } }

		private readonly AdsEngine m_engine = new AdsEngine();

		/// <summary>
		/// Variables are stored as getters and read at each check, so rules always see current
		/// values. Every key used below must be registered here or CheckActions and UseActions
		/// throw ArgumentOutOfRangeException. Registering a key twice would throw from the engine's
		/// dictionary.
		/// </summary>
		public Ads(AdsDef def) {
			m_engine.RegisterVariable("sessions_count", () => m_stats.sessionsCount);
			m_engine.RegisterVariable("sessions_length_minutes", () => (int)m_stats.totalSessionsTimeSpan.TotalMinutes);
			m_engine.RegisterVariable("current_session_seconds", () => (int)m_stats.currentSessionTimeSpan.TotalSeconds);
			m_engine.RegisterVariable("roulette_gold_fee", () => (int)m_account.spinGoldFee.value);
			m_engine.RegisterVariable("bought_items", () => m_store.purchasesCount);

			m_engine.RegisterActions(ACTIONS.REWARDED.GAME, def.gameRewarded);
			m_engine.RegisterActions(ACTIONS.REWARDED.GAME_RELIVE, def.gameReliveRewarded);
			m_engine.RegisterActions(ACTIONS.REWARDED.ROULETTE, def.rouletteRewarded);
			m_engine.RegisterActions(ACTIONS.INTERSTITIAL.GAME, def.gameInterstitial);
			m_engine.RegisterActions(ACTIONS.BANNER, def.banner);
			m_engine.RegisterActions(ACTIONS.REWARDED.COLLECTION, def.collectionRewarded);
			m_engine.RegisterActions(ACTIONS.REWARDED.DAILYBONUS, def.dailybonusRewarded);
		}

		/// <summary>
		/// The &amp;&amp; short-circuits, so the banner rules are not evaluated or logged when ads
		/// are disabled or levels are too few. The level count must be strictly greater than the
		/// setting: with BannerLevelsRequired 3, four entries are needed.
		/// </summary>
		public bool isBannerVisible {
			get {
				return !(bool)m_account.adsDisabled.value &&
					   m_account.levels.value.Length > _gameSettings.BannerLevelsRequired &&
					   m_engine.CheckActions(ACTIONS.BANNER);
			}
		}

		/// <summary>
		/// Only ever hides the banner, never shows it. Use CheckBanner to move it either way.
		/// </summary>
		public void TryHideBanner() {
			if (!isBannerVisible) {
				Advertisement.HideBanner();
			}
		}

		public void CheckBanner() {
			if (isBannerVisible) {
				Advertisement.ShowBanner(Defines.AdPlacement.Banner);
			} else {
				Advertisement.HideBanner();
			}
		}

		/// <summary>
		/// The only show method that checks the ads-disabled flag and the rules first. When either
		/// blocks the ad, it returns an already-completed Future and records no use.
		/// </summary>
		public Future ShowGameInterstitial() {
			if ((bool)m_account.adsDisabled.value || !m_engine.CheckActions(ACTIONS.INTERSTITIAL.GAME)) return Future.Value();

			return Advertisement.ShowInterstitial(Defines.AdPlacement.Interstitial).Then(() => {
				m_log.Debug("ShowGameInterstitialAd");
				m_engine.UseActions(ACTIONS.INTERSTITIAL.GAME);
			});
		}

		/// <summary>
		/// Rewarded shows skip the flag and rule checks and only record the use in the
		/// continuation.
		/// </summary>
		public Future ShowCollectionRewarded() {
			return Advertisement.ShowRewarded(Defines.AdPlacement.Collection).Then(() => {
				m_log.Debug("ShowCollectionRewarded");
				m_engine.UseActions(ACTIONS.REWARDED.COLLECTION);
			});
		}

		public Future ShowAdsTimeBonusRewarded() {
			return Advertisement.ShowRewarded(Defines.AdPlacement.DailyBonus).Then(() => {
				m_log.Debug("ShowDailyBonusRewarded");
				m_engine.UseActions(ACTIONS.REWARDED.DAILYBONUS);
			});
		}

		/// <summary>
		/// Chest and game-double rewards both record use on the game_rewarded key, so they share
		/// its rule state.
		/// </summary>
		public Future ShowChestRewarded() {
			return Advertisement.ShowRewarded(Defines.AdPlacement.Chest).Then(() => {
				m_log.Debug("ShowChestRewarded");
				m_engine.UseActions(ACTIONS.REWARDED.GAME);
			});
		}

		public Future ShowGameDoubleRewarded() {
			return Advertisement.ShowRewarded(Defines.AdPlacement.GameDouble).Then(() => {
				m_log.Debug("ShowGameRewarded");
				m_engine.UseActions(ACTIONS.REWARDED.GAME);
			});
		}

		public Future ShowGameReliveRewarded() {
			return Advertisement.ShowRewarded(Defines.AdPlacement.GameRelive).Then(() => {
				m_log.Debug("ShowGameReliveRewarded");
				m_engine.UseActions(ACTIONS.REWARDED.GAME_RELIVE);
			});
		}

		public Future ShowRouletteRewarded() {
			return Advertisement.ShowRewarded(Defines.AdPlacement.Roulette).Then(() => {
				m_log.Debug("ShowRouletteRewarded");
				m_engine.UseActions(ACTIONS.REWARDED.ROULETTE);
			});
		}
	}
}
