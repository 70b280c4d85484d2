/*
 * Shows the out-of-energy or full-energy screen with the current energy count, the time until
 * energy is full, and three ways to get more: watching an ad, paying gold or paying tickets. The
 * constructor picks the view and passes CreateNoEnergy to build its model. Each purchase option
 * bundles its reward text, its price text and an onBuy action that grants energy and then leaves
 * the screen through the router.
 */
using System;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.energy;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.scenes.commands;
using Assets.game.scenes.helpers;
using Assets.game.views.noEnergy;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using static DraneTro.Localization.StaticImport;

namespace Assets.game.scenes.noEnergy
{
    class NoEnergyScene : SingleViewScene<Assets.game.views.noEnergy.NoEnergyView, NoEnergy>
    {
        //logic
        readonly EnergyLogic m_energyLogic = Locator.Resolve<EnergyLogic> ();
        readonly IAppContext m_context = Locator.Resolve<IAppContext> ();
        readonly PriceHelper m_priceHelper = new PriceHelper ();
        readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics> ();
        readonly Ads m_ads = Locator.Resolve<Ads> ();

        public NoEnergyScene ()
        {
            // The layout key is read once, at construction, so a later change in energy does not
            // swap the view.
            string view = m_energyLogic.isMaxEnergy ? 
                Assets.game.Defines.UI.MaxEnergy :
                Assets.game.Defines.UI.NoEnergy;
            CreateView (view, CreateNoEnergy);
        }

        NoEnergy CreateNoEnergy (BuildContext context)
        {
            return new NoEnergy () {
                energyTime = MemImport.Mem<string> (() => 
                    m_energyLogic.timeToMax.HasValue ?
                    FormatTime ((TimeSpan)m_energyLogic.timeToMax) :
                    L ("ENERGY_VIEW_MAX")
                ),
                energyCount = MemImport.Mem<string> (() =>
                    L ("ENERGY_VIEW_COUNT", "count", m_energyLogic.energy)
                ),
                adPurchase = CreateAdPurchase (),
                goldPurchase = CreateGoldPurchase (),
                ticketPurchase = CreateTicketPurchase (),
                onClose = OnClose
            };
        }

        NoEnergyPurchase CreateAdPurchase ()
        {
            const int energyReward = 10;
            return new NoEnergyPurchase () {
                reward = $"+{energyReward}",
                price = "1",
                onBuy = () => {
                    // Each step waits for the previous one; if the ad is cancelled, the
                    // OperationCanceledException skips the remaining steps and is swallowed, so no
                    // energy is added and the screen stays open.
                    Future.Value ()
                    .Then (() => m_ads.ShowAdsTimeBonusRewarded ())
                    .Then (() => m_analytics.WatchDailyBonusRewardedAd ())
                    .Then (() => m_energyLogic.AddEnergy (energyReward))
                    .Then (() => router.RouteBack (this))
                    .Catch<OperationCanceledException> ();
                }
            };
        }

        NoEnergyPurchase CreateGoldPurchase ()
        {
            string itemKey = "energy_gold";
            const int energyReward = 100;
            // The same PriceDef feeds the displayed price, the purchase command and the analytics
            // label, so changing 500 here changes all three.
            PriceDef price = PriceDef.NewGold (500);
            return new NoEnergyPurchase () {
                reward = $"+{energyReward}",
                price = m_priceHelper.GetLocalizedPrice (itemKey, price),
                onBuy = () => {
                    m_analytics.FirstInteraction ("energy_buy_gold");
                    m_context.ExecuteCommand (new BuyItemCommand (itemKey, price))
                    .Then (res =>{
                        // Only a Full result grants the 100 energy and closes the screen; any
                        // other result leaves the player here with energy unchanged.
                        if (res == BuyItemCommandResult.Full) {
                            // The analytics label joins the price type and amount with an
                            // underscore, ending in "_500" for this offer.
                            m_analytics.BuyEnergy (price.type + "_" + price.amount);
                            m_energyLogic.AddEnergy (energyReward);
                            router.RouteBack (this);
                        }
                    });
                }
            };
        }

        NoEnergyPurchase CreateTicketPurchase ()
        {
            const int energyReward = 100;
            string itemKey = "energy_ticket";
            PriceDef price = PriceDef.NewTicket (30);
            return new NoEnergyPurchase () {
                reward = $"+{energyReward}",
                price = m_priceHelper.GetLocalizedPrice (itemKey, price),                
                onBuy = () => {
                    m_analytics.FirstInteraction ("energy_buy_ticket");
                    m_context.ExecuteCommand (new BuyItemCommand (itemKey, price))
                    .Then (res =>{
                        // Same rule as the gold offer: energy and navigation follow only a Full
                        // result, here for 30 tickets.
                        if (res == BuyItemCommandResult.Full) {
                            m_analytics.BuyEnergy (price.type + "_" + price.amount);
                            m_energyLogic.AddEnergy (energyReward);
                            router.RouteBack (this);
                        }
                    });
                }
            };
        }

        static string FormatTime(TimeSpan span)
        {
            // Hours come from TotalHours truncated, so whole days are folded in: 26 h 5 min 40 s
            // gives hour 26 and minute 5, and the seconds are not shown.
            int hour = (int)span.TotalHours;
            int minute = span.Minutes;
            int second = span.Seconds;
            if(hour >= 1)
            {
                return L ("TIME_H_M", "hour", hour, "min", minute);
            }
            else if (minute >= 1) 
            {
                return L ("TIME_M_S", "min", minute, "sec", second);
            }
            else
            {
                return L ("TIME_S", "sec", second);
            }
        }

        void OnClose ()
        {
            router.RouteBack (this);
        }
    }
}
