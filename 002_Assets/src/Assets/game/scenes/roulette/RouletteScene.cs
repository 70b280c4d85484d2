/*
 * Runs the roulette screen and acts as its own view model, exposing atoms for spin availability,
 * button interactability and fee captions, plus handlers for the gold and ticket buttons. A roll
 * snapshots gold and tickets and sets m_isRolling, so the affordability checks use the pre-roll
 * amounts. It then starts the roller and creates a Completer that the roller's onRollEnd resolves.
 * SpinRoulette charges the fee, advances the spin counter and fee, builds the drop award, grants
 * it and saves storage. The reward goes to the roller, the chain waits for the roll to end, clears
 * the rolling flag and opens the grab screen. A gold press the player can't afford falls back to a
 * rewarded-ad free spin or a home-redirect alert, and a ticket press falls back to a
 * store-redirect alert.
 */
using System;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.dropSystem;
using Assets.game.logic.energy;
using Assets.game.logic.roulette;
using Assets.game.logic.tutorial;
using Assets.game.model.shared.award;
using Assets.game.scenes.commands;
using Assets.game.views.roulette;
using DraneTro.Async;
using DraneTro.Arch.View;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.roulette
{
    class RouletteScene : SingleViewScene<RouletteView, IRouletteModel>, IRouletteModel
    {
        /// <summary>
        /// The roller's onRollEnd completes whichever m_rollEndAwaiter is current.
        /// </summary>
        private RouletteRollerModel m_roller;
        /// <summary>
        /// True from the start of Roll until the roller reports the end. It freezes the visual
        /// amounts, disables both buttons and blocks the ad offer.
        /// </summary>
        private IMutableAtom<bool> m_isRolling;
        /// <summary>
        /// Both snapshots are taken in Roll before SpinRoulette deducts the fee.
        /// </summary>
        private int m_beforeRollGold;
        private int m_beforeRollTicket;
        /// <summary>
        /// While rolling this shows the snapshot, otherwise live gold. With gold 100 and fee 50, it
        /// stays 100 during the spin, so canGoldRoll does not flip mid-roll after the charge.
        /// </summary>
        private IAtom<int> m_visualGold;
        private IAtom<int> m_visualTicket;
        /// <summary>
        /// A new Completer is created for each roll.
        /// </summary>
        private Completer m_rollEndAwaiter;
        public IAtom<bool> canGoldRoll { get; private set; }
        public IAtom<bool> canTicketRoll { get; private set; }
        public IAtom<bool> canAdsRoll { get; private set; }
        public IAtom<bool> goldRollInteractable { get; private set; }
        public IAtom<bool> ticketRollInteractable { get; private set; }
        public IAtom<string> goldFee { get; private set; }
        public IAtom<string> ticketFee { get; private set; }
        public IRouletteRollerModel roller { get { return m_roller; } }
        public override string analyticsName => "RouletteScreen";
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Tutorial m_tutorial = Locator.Resolve<Tutorial>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAwardBuilder m_awardBuilder = Locator.Resolve<IAwardBuilder>();
        private readonly Roulette m_roulette = Locator.Resolve<Roulette>();
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private readonly EnergyLogic m_energyLogic = Locator.Resolve<EnergyLogic>();
        private readonly AudioPlayer m_theme = Audio.GetPlayer(Defines.Audio.ROULETTE_THEME);
        /// <summary>
        /// Read only inside canAdsRoll, where the result of Get() is discarded.
        /// </summary>
        private TimerAtom m_tenSecondTimer = new TimerAtom(10);
        public RouletteScene(Transform parent = null)
        {
            m_roller = new RouletteRollerModel
            {
                onRollEnd = () => m_rollEndAwaiter.Complete()
            };
            m_isRolling = Atom.Value(false);
            m_visualGold = Atom.Func(() => m_isRolling.value ? m_beforeRollGold : m_account.gold);
            m_visualTicket = Atom.Func(() => m_isRolling.value ? m_beforeRollTicket : m_account.tickets);
            canGoldRoll = Atom.Func(() => m_visualGold.value >= m_account.spinGoldFee.value);
            canTicketRoll = Atom.Func(() => m_visualTicket.value >= m_account.spinTicketsFee.value);
            // The ad spin is offered only when no roll is running and visual gold is below the
            // fee. For example, with a fee of 50 and gold 30 it then depends on ad readiness.
            canAdsRoll = Atom.Func(() =>
            {
                if (m_isRolling.value
                    || m_visualGold.value >= m_account.spinGoldFee.value)
                {
                    return false;
                }
                m_tenSecondTimer.Get();

                return m_ads.IsRouletteRewardedReady;
            });
            // Three captions: the gold fee when affordable, the ad caption when an ad spin is
            // available, otherwise the locked caption with the fee.
            goldFee = Atom.Func(
                    () =>
                        canGoldRoll.value
                            ? Localization.Localize(
                                "ROULETTE_FEE_GOLD",
                                "num",
                                m_account.spinGoldFee.value)
                            : canAdsRoll.value
                                ? Localization.Localize(
                                    "ROULETTE_FEE_GOLD_ADS")
                                : Localization.Localize(
                                    "ROULETTE_FEE_GOLD_LOCKED",
                                    "num",
                                    m_account.spinGoldFee.value));
            ticketFee = Atom.Func(
                    () =>
                        Localization.Localize(
                            canTicketRoll.value ? "ROULETTE_FEE_TICKET" : "ROULETTE_FEE_TICKET_LOCKED",
                            "num",
                            m_account.spinTicketsFee.value));
            goldRollInteractable = Atom.Func(() => !m_isRolling.value);
            ticketRollInteractable = Atom.Func(() => !m_isRolling.value);

            SetHeader(new HeaderState
            {
                back = false,
                energy = true,
                gold = true,
                ticket = true,
                settings = true,
                footer = true
            });
            // this is passed as the model after every atom is assigned, so the view binds to
            // initialised atoms.
            CreateView(Defines.UI.Roulette, this, parent);
        }

        /// <summary>
        /// Refreshes amounts and stops the theme that Roll starts.
        /// </summary>
        protected override void OnDrop()
        {
            base.OnDrop();
            context.UpdateAmounts();
            m_theme.Stop();
        }
        public void OnGoldPlay()
        {
            m_analytics.FirstInteraction("roulette_play_gold");
            // Gold is tried first, then the ad spin, then the no-gold alert.
            if (canGoldRoll.value)
            {
                Roll(SpinType.Gold);
            }
            else if (canAdsRoll.value)
            {
                Future.Run(() =>
                {
                    // Once the RouletteAds tutorial is completed the prompt is skipped. Accepting
                    // it completes the tutorial, so later ad spins go straight to the ad.
                    if (m_tutorial.Get(Defines.Tutorial.RouletteAds).completed)
                        return Future.Value(true);
                    var title = Localization.Localize("ROULETTE_NO_GOLD_ADS_POPUP_TITLE");
                    var desc = Localization.Localize("ROULETTE_NO_GOLD_ADS_POPUP_DESC");
                    var positive = Localization.Localize("ROULETTE_NO_GOLD_ADS_POPUP_OK");
                    var negative = Localization.Localize("ROULETTE_NO_GOLD_ADS_POPUP_NO");
                    return router.Alert(title, desc, true, positive, negative)
                        .Then(button =>
                        {
                            var show = button == AlertButton.Positive;
                            if (show) m_tutorial.Get(Defines.Tutorial.RouletteAds).Complete();
                            return Future.Value(show);
                        });
                })
                .Then(show =>
                {
                    // Declining resolves with no ad and no roll.
                    if (!show)
                        return Future.Value();
                    // Ad, analytics, a half-second delay and then a free roll. Only
                    // OperationCanceledException is swallowed, ending the chain silently.
                    return Future.Value()
                    .Then(() => m_ads.ShowRouletteRewarded())
                    .Then(() => m_analytics.WatchRouletteRewardedAd())
                    .Then(() => Future.Delayed(0.5f))
                    .Then(() => Roll(SpinType.Free))
                    .Catch<OperationCanceledException>(ex =>
                    {
                    });
                });
            }
            else
            {
                var title = Localization.Localize("ROULETTE_NO_GOLD_POPUP_TITLE");
                var desc = Localization.Localize("ROULETTE_NO_GOLD_POPUP_DESC");
                var positive = Localization.Localize("ROULETTE_NO_GOLD_POPUP_OK");
                var negative = Localization.Localize("ROULETTE_NO_GOLD_POPUP_NO");
                router.Alert(title, desc, true, positive, negative)
                .Then(button =>
                {
                    // Positive sends the player home; any other button leaves the screen as is.
                    if (button == AlertButton.Positive)
                    {
                        router.OpenHome();
                    }
                });
            }
        }

        public void OnTicketPlay()
        {
            m_analytics.FirstInteraction("roulette_play_ticket");
            if (canTicketRoll.value)
            {
                Roll(SpinType.Tickets);
            }
            else
            {
                var title = Localization.Localize("ROULETTE_NO_TICKET_POPUP_TITLE");
                var desc = Localization.Localize("ROULETTE_NO_TICKET_POPUP_DESC");
                var positive = Localization.Localize("ROULETTE_NO_TICKET_POPUP_OK");
                var negative = Localization.Localize("ROULETTE_NO_TICKET_POPUP_NO");
                router.Alert(title, desc, true, positive, negative)
                .Then(button =>
                {
                    // Positive opens the store.
                    if (button == AlertButton.Positive)
                    {
                        router.OpenStore();
                    }
                });
            }
        }
        private void Roll(SpinType spinType)
        {
            // Snapshots are taken before m_isRolling turns true, so the visual atoms switch
            // straight to the pre-roll values.
            m_beforeRollGold = m_account.gold;
            m_beforeRollTicket = m_account.tickets;
            m_isRolling.value = true;
            m_roller.Roll();
            // Created after m_roller.Roll(); the chain below waits on its future.
            m_rollEndAwaiter = new Completer();
            m_theme.Play();
            Future.Value()
                .Then(() => SpinRoulette(spinType, () => context.FreezeAmounts()))
                .Then(reward => m_roller.SetReward(reward))
                .Then(reward => m_rollEndAwaiter.future.Then(() => Future.Value(reward)))
                .Then(() =>
                {
                    m_isRolling.value = false;
                    m_theme.Stop();
                })
                .Then(reward =>
                {
                    var title = Localization.Localize("YOUR_AWARD");
                    return router.OpenGrab(title, reward, true);
                })
                .WhenComplete(() => context.UpdateAmounts());
        }

        class SpinData
        {
            public string spinType;
            public AwardDef reward;
        }

        public Future<AwardDef> SpinRoulette(SpinType spinType, Action onFeeTaked = null)
        {
            return Future.Run(() =>
                {
                    var data = new SpinData();
                    data.spinType = spinType == SpinType.Gold ? "gold" : "ticket";
                    var account = Locator.Resolve<IAccount>();
                    // The count is read before it is incremented, so analytics get the number of
                    // spins before this one.
                    var spinCount = account.rouletteSpined;
                    switch (spinType)
                    {
                        case SpinType.Gold:
                            // The fee reported to analytics is read before IncrementSpinGoldFee,
                            // so it is the amount just charged.
                            m_account.TakeGold(m_account.spinGoldFee.value);
                            m_analytics.SpinRouletteGold(m_account.spinGoldFee.value, spinCount.value);
                            break;
                        case SpinType.Tickets:
                            m_account.TakeTicket(m_account.spinTicketsFee.value);
                            m_analytics.SpinRouletteTicket(spinCount.value);
                            break;
                        // A free spin charges nothing and sends no spin analytics here; the ad
                        // analytics were sent by the caller.
                        case SpinType.Free:
                            break;
                        default:
                            // Any other SpinType throws before anything is charged.
                            throw new ArgumentException();
                    }
                    spinCount.value++;
                    // The callback runs after the charge and the counter bump, but before the fee
                    // increase and the award build.
                    onFeeTaked?.Invoke();
                    // Runs for every spin type, including Free, with the type passed along.
                    m_account.IncrementSpinGoldFee(spinType);
                    data.reward = m_awardBuilder.BuildAward(Defines.Drops.Roulette);
                    return data;
                })
            .Then(spinData =>
            {
                // Energy awards go through EnergyLogic; every other type goes to the account.
                if (spinData.reward.type == AwardType.Energy)
                {
                    m_energyLogic.AddEnergy(spinData.reward.amount);
                }
                else
                {
                    m_account.AddAward(spinData.reward);
                }
                // Item amounts are recomputed from the fee as already raised by
                // IncrementSpinGoldFee.
                m_roulette.UpdateItemsAmounts(m_account.spinGoldFee.value);

                // A single save after the charge, counter, fee and award updates persists them
                // together.
                m_storage.Save();
            })
            .Then(data => Future.Value(data.reward));
        }
    }
}
