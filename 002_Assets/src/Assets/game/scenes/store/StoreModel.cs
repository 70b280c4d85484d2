/*
 * Builds the store screen's grid view model, which lists three fixed entries (no-ads, bonus,
 * starterpack) followed by one purchase entry for each item in the store repository resolved from
 * the locator. Each purchase entry keeps its item's position in the repository list.
 */
using Assets.game.logic.storeRepo;
using Assets.game.views.store;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Unity;
using System.Linq;

namespace Assets.game.scenes.store
{
      public class StoreModel : IStoreModel
      {
            private readonly StoreRepo m_storeRepo = Locator.Resolve<StoreRepo>();

            private IAtom<ICollectionViewModel> m_gridMem;
            public ICollectionViewModel grid => Atom.Of(ref m_gridMem, () =>
            {
                  return new CollectionViewModel(() =>
                  {
                        var items = Enumerable.Empty<IHasKey>();
                        items = items.Union(new IHasKey[] { new StoreNoAdsModel("no-ads"), new StoreBonusModel("bonus"), new StoreStarterpackModel("starterpack") });
                        // The index counts from the repository sequence, so the first repository
                        // item gets 0 even though it is the fourth entry in the grid.
                        items = items.Union(m_storeRepo.items.Select((item, index) => new StorePurchaseModel(item.key, item, index)));
                        return items.ToArray();
                  });
            });
      }
}
