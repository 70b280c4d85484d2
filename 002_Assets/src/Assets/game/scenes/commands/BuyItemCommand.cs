/*
 * Pays for a store item by one of several price types, then grants and displays its awards.
 * BuyItemCommand only carries the item key, the price and the awards. The registered handler
 * resolves store, account, ads and router services and runs the purchase as a chain of futures:
 * the payment step, award granting, grab windows for the awards, then a Full result. An ads price
 * that still needs more views ends early with a Partial result, while a declined confirmation, too
 * little currency or an unknown price type ends the chain with an exception.
 */
using DraneTro.Async;
using DraneTro.Purchasing;
using DraneTro.Unity;
using UnityEngine;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.commands;
using Assets.game.logic.account;
using System;
using UnityEngine.Advertisements;
using Assets.game.logic.ads;
using DraneTro.Config;
using Assets.game.logic.adsStore;
using Assets.game.logic.analytics;
using Localization = DraneTro.Localization;

namespace Assets.game.scenes.commands
{
    public class BuyItemCommand : ICommand<BuyItemCommandResult>
    {
        public string itemKey { get; private set; }
        public PriceDef priceDef { get; private set; }
        /// <summary>
        /// May be empty, in which case payment still happens but nothing is granted or shown.
        /// </summary>
        public AwardDef[] awardDefs { get; private set; }
        
        public BuyItemCommand(string itemKey, PriceDef priceDef, params AwardDef[] awardDefs)
        {
            this.itemKey = itemKey;
            this.priceDef = priceDef;
            this.awardDefs = awardDefs;
        }
    }

    /// <summary>
    /// CreateWrapper returns a HandlerWrapper typed with this handler, its command and its result
    /// type.
    /// </summary>
    [CommandHandler(typeof(BuyItemCommand))]
    public class BuyItemCommandHandler : ICommandHandler<BuyItemCommand, BuyItemCommandResult>, IHasWrapper
    {
        private readonly IStore m_store = Locator.Resolve<IStore>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly AdsStore m_adsStore = Locator.Resolve<AdsStore>();
        private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

        public object CreateWrapper()
        {
            return new HandlerWrapper<BuyItemCommandHandler, BuyItemCommand, BuyItemCommandResult>(this);
        }

        public Future<BuyItemCommandResult> Execute(BuyItemCommand command)
        {
            return Future.Value()
                .Then(() => {
                    switch(command.priceDef.type)
                    {
                        // Real money: the store purchase runs first, and only after it completes
                        // are ads disabled on the account and the banner hidden.
                        case PriceType.Real:
                            return Future.Value()
                                .Then(() => m_store.BuyProduct(command.itemKey))
                                .Then(() => m_account.DisableAds())
                                .Then(() => m_ads.TryHideBanner());
                        case PriceType.Gold:
                            // The balance is checked before the confirmation dialog, so a player
                            // who cannot pay never sees it; for example, gold 40 against an amount
                            // of 50 throws NoEnoughtGoldException.
                            if (m_account.gold < command.priceDef.amount)
                                throw new NoEnoughtGoldException();
                            return Future.Value()
                                .Then(() => AlertGoldConfirm(command.priceDef.amount))
                                .Then(() => m_account.DecrementGold(command.priceDef.amount));
                        case PriceType.Ticket:
                            if (m_account.tickets < command.priceDef.amount)
                                throw new NoEnoughtTicketException();
                            return Future.Value()
                                .Then(() => AlertTicketConfirm(command.priceDef.amount))
                                .Then(() => m_account.DecrementTicket(command.priceDef.amount));
                        // Ads price: each watched rewarded ad adds one view for this item to
                        // m_adsStore. While Left for the item and the price amount is above zero,
                        // AdsProcessedException skips the award steps and the Catch below turns it
                        // into BuyItemCommandResult.Partial; once Left is zero or less, the
                        // purchase goes on to grant the awards.
                        case PriceType.Ads:
                            return m_ads.ShowCollectionRewarded().Then(()=> {
                                m_adsStore.Add(command.itemKey, 1);
                                if (m_adsStore.Left(command.itemKey, command.priceDef.amount) > 0)
                                {
                                    throw new AdsProcessedException();
                                }
                                return Future.Value();
                            });
                        // Opens the promo screen and then cancels with OperationCanceledException,
                        // so this path grants no award.
                        case PriceType.FacebookConnect:
                            m_router.OpenFacebookPromo();
                            throw new OperationCanceledException();
                        default:
                            throw new ArgumentException("Unknown price type " + command.priceDef.type);
                    }
                })
                .Then(()=> Future.ForEach(command.awardDefs, award => new GrantAwardCommand(award).Execute()))
                .Then(() =>
                {
                    // Runs only after every award has been granted, opening a grab window for each
                    // award through Future.ForEach.
                    return Future.ForEach<AwardDef>(command.awardDefs, (award) => {
                        return m_router.OpenGrab(Localization.Localization.Localize("GREAT_PURCHASE"), award); 
                    });
                })
                .Then(() => Future.Value(BuyItemCommandResult.Full))
                .Catch<AdsProcessedException>(ex => BuyItemCommandResult.Partial);
        }

        Future AlertGoldConfirm(int amount)
        {
            return AlertConfirm(Localization.Localization.Localize("PRICE_GOLD", "num", amount));
        }

        Future AlertTicketConfirm(int amount)
        {
            return AlertConfirm(Localization.Localization.Localize("PRICE_TICKET", "num", amount));
        }

        /// <summary>
        /// Shows a confirmation with the given price text. Any result other than the positive
        /// button throws OperationCanceledException; Execute does not catch it, so it reaches the
        /// caller.
        /// </summary>
        Future AlertConfirm(string price)
        {
            var title = Localization.Localization.Localize("STORE_CONFIRM_TITLE");
            var message = Localization.Localization.Localize("STORE_CONFIRM_MESSAGE", "price", price);
            var ok = Localization.Localization.Localize("STORE_CONFIRM_OK");
            var no = Localization.Localization.Localize("STORE_CONFIRM_NO");
            return (Future)m_router.Alert(title, message, true, ok, no).Then(b =>
            {
                if (b != AlertButton.Positive) throw new OperationCanceledException();
            });
        }

        /// <summary>
        /// A private signal, used only to route the incomplete ads case to the Partial result.
        /// </summary>
        private class AdsProcessedException : Exception
        {

        }
    }
}
