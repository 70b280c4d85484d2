/*
 * View model for one real-money ticket pack in the store. The item definition supplies the product
 * key and the ticket amount. The index is exposed as type and selects the view template through
 * the nested resolver. Buy logs analytics and runs BuyItemCommand through the app context with a
 * ticket award; it records a ticket purchase only when the command reports Full.
 */
using Assets.game.logic.analytics;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.model.store;
using Assets.game.scenes.commands;
using Assets.game.scenes.helpers;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.store
{
      [AttachViewResolver(typeof(StorePurchaseModelViewResolver))]
      public class StorePurchaseModel : ViewModel, IStorePurchaseModel
      {
            private readonly StoreItemDef m_def;
            private readonly int m_index;

            public int type => m_index;

            private IAtom<string> m_amountMem;
            public string amount => Atom.Of(ref m_amountMem, () => Localization.Localize("AWARD_AMOUNT", "num", m_def.amount));

            private IAtom<string> m_priceMem;
            public string price => Atom.Of(ref m_priceMem, () =>
            {
                  // The price is looked up by the item's key with a real-money price definition,
                  // the same pair that Buy passes to BuyItemCommand.
                  return m_priceHelper.GetLocalizedPrice(m_def.key, PriceDef.NewReal());
            });

            private readonly IAppContext m_context = Locator.Resolve<IAppContext>();
            private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
            private readonly PriceHelper m_priceHelper = new PriceHelper();

            public StorePurchaseModel(Key key, StoreItemDef def, int index) : base(key)
            {
                  m_def = def;
                  m_index = index;
            }

            public void Buy()
            {
                  m_analytics.FirstInteraction($"store_purchase_{m_def.key}");
                  // The command runs inside the Then chain of a completed future, and its
                  // BuyItemCommandResult is passed on to the next Then.
                  Future.Value().Then(() =>
                  {
                        return m_context.ExecuteCommand(new BuyItemCommand(m_def.key, PriceDef.NewReal(), new[] {
                              AwardDef.NewTicketAward(m_def.amount)
                        }));
                  }).Then((BuyItemCommandResult result) =>
                  {
                        // Results other than Full log nothing further.
                        if (result == BuyItemCommandResult.Full)
                        {
                              m_analytics.PurchaseTicket(m_def.key);
                        }
                  });
            }

            public class StorePurchaseModelViewResolver
                  : IViewResolver
            {
                  /// <summary>
                  /// Maps type to a prefab: 1 gives B, 2 gives C, and 3 gives D. Any other value,
                  /// including 0, negatives or indexes above 3, gives A. The cast throws
                  /// InvalidCastException if the model is not an IStorePurchaseModel.
                  /// </summary>
                  public string Resolve(IHasKey model)
                  {
                        var storeEntryType = ((IStorePurchaseModel)model).type;
                        switch (storeEntryType)
                        {
                              case 3:
                                    return "prefabs/store/Purchase D Item Template";
                              case 2:
                                    return "prefabs/store/Purchase C Item Template";
                              case 1:
                                    return "prefabs/store/Purchase B Item Template";
                              default:
                                    return "prefabs/store/Purchase A Item Template";
                        }
                  }
            }
      }
}
