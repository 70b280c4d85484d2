/*
 * Builds the end-of-level result screen from a GameResultBundle and turns the player's choice into
 * grants and navigation. The constructor hides the header and creates the view from
 * CreateGameResult, whose atoms read the bundle and ad state when evaluated. OnTake, OnDoubleTake
 * and OnReplay all go through Take. Take shows an interstitial or a double-reward ad, grants gold
 * and the bundle's awards in sequence, and may end with the rate-us flow. The m_taked flag lets
 * Take's granting run at most once per scene, after which the handler opens the map, the promo or
 * the playground.
 */
using System;
using System.Linq;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.resources;
using DraneTro.Unity;
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.rateUs;
using Assets.game.logic.itemRepo;
using Assets.game.logic.starterpack;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.scenes.collection;
using Assets.game.scenes.commands;
using Assets.game.views.collection;
using Assets.game.views.gameResult;
using UnityEngine;

namespace Assets.game.scenes.gameResult  {

	internal class GameResultScene : SingleViewScene<GameResultView, IGameResult> {
		readonly Ads m_ads = Locator.Resolve<Ads>();
		readonly IAccount m_account = Locator.Resolve<IAccount>();
		readonly RateUs m_rateUs = Locator.Resolve<RateUs>();
		readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
		protected readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
		readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
		readonly GameSettings _gameSettings = Locator.Resolve<GameSettings>();
		readonly Starterpack _starterpack = Locator.Resolve<Starterpack>();

		readonly GameResultBundle m_bundle;
		/// <summary>
		/// Set on the first Take call. Any later call fails with OperationCanceledException, which
		/// the button handlers swallow, so repeated taps cannot grant a second time.
		/// </summary>
		bool m_taked;

		public GameResultScene(GameResultBundle bundle) {
			m_bundle = bundle;

			SetHeader(new HeaderState { back = false, gold = false, ticket = false, settings = false, footer = false });
			CreateView(Defines.UI.GameResult, CreateGameResult(), null);
		}
		
		/// <summary>
		/// Left empty, so the back action does nothing on this screen.
		/// </summary>
		protected override void OnBack() {
		}

		/// <summary>
		/// Sums per-star awards only for stars newly earned in this run: star i counts when
		/// newStars reaches it and oldStars did not. Example: oldStars 1 and newStars 3 add the
		/// awards for stars 2 and 3, while replaying at the same star count yields 0.
		/// </summary>
		int GetStarsReward() {
			var ret = 0;
			for (var i = 1; i <= 3; ++i) {
				if (m_bundle.newStars >= i && m_bundle.oldStars < i) ret += m_bundle.levelDef.GetAwardForStars(i);
			}

			return ret;
		}

		/// <summary>
		/// The stars reward plus the amount of the first Gold award in the bundle; further Gold
		/// awards are not counted here.
		/// </summary>
		int GetTotalReward() {
			var ret = GetStarsReward();
			var goldAward = m_bundle.awards.FirstOrDefault(o => o.type == AwardType.Gold);
			if (goldAward != null) {
				ret += goldAward.amount;
			}

			return ret;
		}

		static string LocalizeReward(int reward) {
			return "GAMERESULT_REWARD".Localize("gold", reward);
		}

		IHasKey CreateAwardCollectionItem(AwardDef award) {
			if (award.type == AwardType.Ticket || award.type == AwardType.Gold) {
				return new CollectionCurrencyViewModel((Key)award.type.ToString()) {
					amount = Atom.Value(award.amount),
					type = Atom.Value(award.type == AwardType.Ticket ? "ticket" : "gold")
				};
			}

			var def = m_itemRepo.GetItem(award);
			return new CollectionKnifeViewModel((Key)def.key,
				Atom.Func(() => KnifeState.None),
				Atom.Func(() => string.Empty),
				Atom.Func(() => ItemUtils.GetRarityKey(def.rarity)),
				Atom.Func(() => m_resources.LoadSprite(def.icon)),
				Atom.Func(() => string.Empty),
				() => { });
		}

		IGameResult CreateGameResult() {
			IAtom<string> level = Atom.Func(() => "GAMERESULT_LEVEL_NUM".Localize("level", m_bundle.levelNum));
			IAtom<int> starsCount = Atom.Func(() => m_bundle.newStars);
			IAtom<string> starsReward = Atom.Func(() => LocalizeReward(GetStarsReward()));
			IAtom<string> totalReward = Atom.Func(() => LocalizeReward(GetTotalReward()));
			IAtom<bool> starsRewarded = Atom.Func(() => m_bundle.newStars > m_bundle.oldStars);
			IAtom<bool> hasDoubleReward = Atom.Func(() => !m_bundle.forceNoGameDoubleAd && m_ads.IsGameDoubleRewardedReady);
			CollectionViewModel collectionModel = new CollectionViewModel(
				() => m_bundle.awards.Select(CreateAwardCollectionItem).ToArray(), CollectionItemViewResolver.Instance
			);
			return new GameResult(level, starsCount, starsReward, totalReward, hasDoubleReward, starsRewarded, collectionModel, 
				OnTake, OnDoubleTake, OnReplay);
		}

		Future OpenLevelsMapOrPromo() {

			return Future.Run(() => {
				// The starter pack promo opens only on a level's first clear, while a pack is
				// active, its items are not already owned, and the promo settings accept this
				// level number. Otherwise the home screen opens and the screen view is tracked.
				var shouldShowStarterPack = m_bundle.oldStars == 0 
					&& _starterpack.isCurrentActive 
					&& !HasCurrentStarterpackAwards() 
					&& _gameSettings.StarterpackPromo.FitsCondition(m_bundle.levelNum);

				if (shouldShowStarterPack) {
					return router.OpenStarterpack();
				}
				
				m_analytics.TrackScreenOpen("LoadAfterWinSingleScreen");
				return router.OpenHome();
			});
		}

		Future Take(bool doubleReward, string place) {
			if (m_taked) return Future.Error(new OperationCanceledException());
			m_taked = true;

			return Future.Value().Then(() => {
					// A single take, or a double take whose ad is not ready, takes the
					// interstitial path. An interstitial cancelled with OperationCanceledException
					// is swallowed, so granting still continues.
					if (!doubleReward || !m_ads.IsGameDoubleRewardedReady) {
						if (m_bundle.forceNoInterstialAd)
							return Future.Value();
						return Future.Value().Then(() => m_ads.ShowGameInterstitial())
									 .Then(() => m_analytics.WatchInterstitialAd(place))
									 .Catch((OperationCanceledException ex) => {
									 });
					}

					// Computed from the base rewards, so the extra gold mirrors them: 30 stars
					// gold plus a 50 Gold award grants 80 extra, and the 30 and 50 are still
					// granted by the later steps. With forceNoGameDoubleAd set, the ad is skipped
					// and the extra grant still runs. A cancelled ad skips both the extra grant
					// and SimulateCurrency.
					var reward = GetTotalReward();
					return Future.Value().Then(() => {
								if (m_bundle.forceNoGameDoubleAd)
									return Future.Value();
								return Future.Value().Then(() => m_ads.ShowGameDoubleRewarded())
											 .Then(() => m_analytics.WatchGameDoubleRewardedAd( m_bundle.levelDef.key ) );
							})
							.Then(() => new GrantAwardCommand(AwardDef.NewGoldAward(reward)).Execute())
							.Then(() => context.SimulateCurrency("gold", reward, view.doubleTakePoint))
							.Catch((OperationCanceledException ex) => {
								doubleReward = false;
							});
				})
				.Then(() => {
					// Stars gold is granted on every path; a zero reward skips the command.
					var reward = GetStarsReward();
					if (reward == 0) return Future.Value();
					return new GrantAwardCommand(AwardDef.NewGoldAward(reward)).Execute();
				})
				.Then(() => { return Future.ForEach(m_bundle.awards, award => new GrantAwardCommand(award).Execute()); })
				.Then(() => {
					if (!m_rateUs.shouldShowRateUs) return Future.Value();
					return new ShowRateUsCommand(router).Execute();
				});
		}

		void OnTake() {
			Future.Value()
				.Then(() => Take(false, "gameresult_take"))
				.WhenComplete(() => OpenLevelsMapOrPromo())
				.Catch((OperationCanceledException ex) => {});
		}

		void OnDoubleTake() {
			Future.Value()
				.Then(() => Take(true, "gameresult_doubletake"))
				.WhenComplete(() => OpenLevelsMapOrPromo())
				.Catch((OperationCanceledException ex) => {});
		}

		void OnReplay() {
			Future.Value()
				.Then(() => Take(false, "gameresult_replay"))
				.WhenComplete(() => {
					var bundle = new SingleGameBundle(m_bundle.levelDef, m_bundle.levelNum);
					return router.OpenPlayground(bundle);
				})
				.Catch((OperationCanceledException ex) => {
				});
		}

		/// <summary>
		/// True when no starter pack is active, when every character award of the current pack is
		/// owned, or when every knife award is. All over an empty selection is true, so a pack with
		/// no character awards passes through that branch.
		/// </summary>
		bool HasCurrentStarterpackAwards() {
			bool hasCharacter(string key) {
				return m_account.HasCharacter(key);
			}
			
			bool hasKnife(string key) {
				return m_account.HasKnife(key);
			}

			bool hasAll(AwardType awardType, Func<string, bool> hasItem) {
				return _starterpack.currentItem.awards
					.Where(r => r.type == awardType)
					.All(r => hasItem.Invoke(r.awardKey));
			}
			
			return !_starterpack.isCurrentActive ||
			       hasAll(AwardType.Character, hasCharacter) || 
			       hasAll(AwardType.Knife, hasKnife);
		}
	}

}
