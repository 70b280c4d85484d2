/*
 * Shows the result of a finished PvP match: a title chosen by finishing position, the rating
 * change, the gold reward and the awards in a backpack grid. The player leaves through onQuit or
 * onDouble, and both run Take and then open PvP mode selection. Take grants the bundle's rating
 * and awards once, showing an interstitial on quit or a rewarded ad on double. A watched rewarded
 * ad grants extra gold equal to the bundle's gold total. Backing out does nothing here.
 */
using System;
using System.Linq;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.scenes.collection;
using Assets.game.views.collection;
using Assets.game.views.currencies;
using Assets.game.views.pvpGameResult;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;
using Locator = DraneTro.Unity.Locator;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.pvpGameResult
{
    class PvpGameResultScene : SingleViewScene<PvpGameResultView, global::Assets.game.views.pvpGameResult.IPvpGameResult>
    {
        readonly PvpGameResultBundle m_bundle;
        readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo> ();
        readonly ResourcesService m_resources = Locator.Resolve<ResourcesService> ();
        readonly IAccount m_account = Locator.Resolve<IAccount> ();
        readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        readonly Ads m_ads = Locator.Resolve<Ads> ();
        /// <summary>
        /// Set on the first Take call and never cleared, even if granting later fails.
        /// </summary>
        bool m_taked = false;
        public PvpGameResultScene (PvpGameResultBundle bundle)
        {
            m_bundle = bundle;
            SetHeader (new HeaderState (){ back = false, gold=false, ticket=false, settings=false, footer = false });
            this.CreateView (Defines.UI.PvpGameResult, CreatePvpGameResult ());
        }

        /// <summary>
        /// The empty body leaves onQuit and onDouble as the ways to navigate on after Take.
        /// </summary>
        protected override void OnBack ()
        {
            //nothing
        }

        int GetTotalReward()
        {
            int totalReward = 0;
            // Only gold awards count: Gold 50, Gold 30 and Ticket 5 give 80; no awards give 0.
            foreach (AwardDef award in m_bundle.awards.Where (o => o.type == AwardType.Gold))
            {
                totalReward += award.amount;
            }
            return totalReward;
        }

        static string LocalizeReward(int reward)
        {
            return Localization.Localize ("GAMERESULT_REWARD", "gold", reward);
        }



        IPvpGameResult CreatePvpGameResult ()
        {
            IAtom<string> rating = CreateRating ();
            return new Assets.game.views.pvpGameResult.PvpGameResult (
                title: Atom.Func (() => {
                    string title = string.Empty;
                    // Positions 0 to 3 have their own titles; any other value, including a
                    // negative one, falls back to the position 0 title.
                    switch(m_bundle.position){
                    case 0:
                        title = Localization.Localize ("PVP_GAME_RESULT_POSITION_0");
                        break;
                    case 1:
                        title = Localization.Localize ("PVP_GAME_RESULT_POSITION_1");
                        break;
                    case 2:
                        title = Localization.Localize ("PVP_GAME_RESULT_POSITION_2");
                        break;
                    case 3:
                        title = Localization.Localize ("PVP_GAME_RESULT_POSITION_3");
                        break;
                    default:
                        title = Localization.Localize ("PVP_GAME_RESULT_POSITION_0");
                        break;
                    }
                    return title;
                }),
                rating: rating,
                doubleText: Atom.Func (() => LocalizeReward (GetTotalReward ())),
                backpack: CreateBackpack (),
                onQuit: () => {
                    m_analytics.FirstInteraction ("pvpresult_quit");
                    // WhenComplete runs the navigation whether Take succeeds or not; the trailing
                    // Catch then swallows a cancellation so it is not raised further.
                    Future.Value ()
                    .Then (() => Take (doubleReward: false, place: "pvpgameresult_take"))
                    .WhenComplete (() => {
                        router.OpenPvpChooseMode ();
                    }).Catch<OperationCanceledException>(ex => { });
                },
                onDouble: () => {
                    m_analytics.FirstInteraction ("pvpresult_double");
                    Future.Value ()
                    .Then (() => Take (doubleReward: true, place: "pvpgameresult_doubletake"))
                    .WhenComplete (()=> {
                        m_analytics.TrackScreenOpen("LoadAfterWinPvPScreen");
                        router.OpenPvpChooseMode();
                    }).Catch<OperationCanceledException>(ex => { });
                    
                }
            );
        }

        Future Take (bool doubleReward, string place)
        {
            // A second call never ends, so the callers' navigation, which runs however Take
            // ends, is not run twice.
            if (m_taked)
            {
                return Future.Infitite ();
            }
            m_taked = true;
            return Future.Value ()
            .Then (() => {
                if (!doubleReward)
                {
                    // Returning here skips the double-reward branch; a cancelled interstitial is
                    // swallowed, so the rating and awards are still granted.
                    return Future.Value ()
                    .Then (() => m_ads.ShowGameInterstitial())
                    .Then(() => m_analytics.WatchInterstitialAd(place))
                    .Catch<OperationCanceledException> (ex =>{

                    });
                }
                
                // Read before the ad, so the extra grant equals the current gold total: with 80
                // base gold the player gets 80 extra plus the 80 granted below, 160 in all.
                int reward = GetTotalReward ();

                return Future.Value ()
                .Then (() => m_ads.ShowGameDoubleRewarded())
                .Then (() =>  new Assets.game.commands.GrantAwardCommand (AwardDef.NewGoldAward (reward)).Execute ())
                .Then (() => context.SimulateCurrency ("gold", 
                                                    reward, 
                                                    view.doubleTakePoint, 
                                                    CurrencyPositionType.Legacy))
                .Then(() => m_analytics.WatchGameDoubleRewardedAd("pvp"))
                .Catch<OperationCanceledException> (ex => {
                    doubleReward = false;
                });
            })
            .Then (() => m_account.AddRating (m_bundle.rating))
            .Then (() => Future.ForEach (m_bundle.awards, award => new global::Assets.game.commands.GrantAwardCommand (award).Execute ()));
        }

        IAtom<string> CreateRating ()
        {
            // The sign is written apart from Math.Abs: rating 15 gives "+15", -12 gives "-12", and
            // 0 gives "0".
            string ratingText = m_bundle.rating > 0 ? "+{0}" : m_bundle.rating < 0 ? "-{0}" : "{0}";
            return Atom.Value (String.Format (ratingText, Math.Abs (m_bundle.rating)));
        }

        ICollectionViewModel CreateBackpack ()
        {
            return new CollectionViewModel (() => m_bundle.awards.Select<AwardDef, IHasKey> (award => {
                // Ticket and gold awards become currency tiles keyed by the award type's name.
                // Every other award is looked up in the item repo and shown as a knife tile with
                // no state, price, requirement or tap action.
                if (award.type == AwardType.Ticket || award.type == AwardType.Gold) {
                    return new CollectionCurrencyViewModel (key: award.type.ToString ()) {
                        amount = Atom.Value (award.amount),
                        type = Atom.Value (award.type == AwardType.Ticket ? "ticket" : "gold")
                    };
                }

                ItemDef def = m_itemRepo.GetItem (award);
                return new CollectionKnifeViewModel (
                    key: def.key,
                    state: Atom.Func (() => KnifeState.None),
                    price: Atom.Func (() => string.Empty),
                    rarity: Atom.Func (() => ItemUtils.GetRarityKey (def.rarity)),
                    sprite: Atom.Func (() => m_resources.LoadSprite (def.icon)),
                    requirement: Atom.Func (() => string.Empty),
                    onTap: () => {

                    }
                );
            }).ToArray (), CollectionItemViewResolver.Instance);
        }
    }
}
