/*
 * Store "no ads" item model whose visible flag is true exactly while the account has not disabled
 * ads, read from adsDisabled on each access.
 */
using Assets.game.logic.account;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using DraneTro.Unity;

namespace Assets.game.scenes.store
{
      [AttachView("prefabs/store/NoAds Template")]
      public class StoreNoAdsModel : ViewModel, IStoreNoAdsModel
      {
            private readonly IAccount m_account = Locator.Resolve<IAccount>();

            public StoreNoAdsModel(Key key) : base(key)
            {
            }

            public bool visible => !m_account.adsDisabled.value;
      }
}
