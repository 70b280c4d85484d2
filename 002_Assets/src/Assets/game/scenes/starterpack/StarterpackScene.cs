/*
 * Shows the starter pack offer with only a back button in the header. The view model displays the
 * localized real-money price of the current starter pack item. Buying runs the buy command with
 * that item's awards and logs purchase analytics only on a full result. For any result, the chain
 * then routes back out of this scene.
 */
using Assets.game.logic.starterpack;
using Assets.game.logic.analytics;
using Assets.game.views.starterpack;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using DraneTro.Unity;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Purchasing;

namespace Assets.game.scenes.starterpack
{
    class StarterpackScene : SingleViewScene<StarterpackView, IStarterpackViewModel>
    {
        private readonly IStore m_store = Locator.Resolve<IStore>();
        private readonly Starterpack m_starterpack = Locator.Resolve<Starterpack>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly helpers.PriceHelper m_priceHelper = new helpers.PriceHelper();

        public StarterpackScene()
        {
            SetHeader(new HeaderState{ back = true, gold = false, ticket = false, settings = false, footer = false});
            this.CreateView(Defines.UI.Starterpack, CreateStarterpack());
        }

        private IStarterpackViewModel CreateStarterpack()
        {
            return new StarterpackViewModel
            (
                Atom.Func (() => m_priceHelper.GetLocalizedPrice (m_starterpack.currentItem.key, PriceDef.NewReal())),
                onBuy:() => 
                {
                    Buy();
                }
            );
        }

        private void Buy()
        {
            // The first-interaction event is logged before the purchase starts.
            m_analytics.FirstInteraction("starterpack_purchase");

            Future.Value()
                .Then(() =>
                {
                    // Key and awards are read when the chain step runs, not when the button was
                    // created.
                    var key = m_starterpack.currentItem.key;
                    var price = PriceDef.NewReal();
                    var awards = m_starterpack.currentItem.awards;
    
                    return context.ExecuteCommand(new commands.BuyItemCommand(key, price, awards));
                })
                .Then(result =>
                {
                    // Only a Full result counts as a purchase for analytics.
                    if (result == commands.BuyItemCommandResult.Full)
                    {
                        m_analytics.PurchaseStarterpack(m_starterpack.currentItem.key);
                    }
                })
                .WhenComplete(() => router.RouteBack(this));
        }
    }
}
