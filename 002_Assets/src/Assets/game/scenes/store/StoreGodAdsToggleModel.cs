/*
 * Developer store button that flips whether ads are disabled on the account, then asks the Ads
 * service to hide its banner.
 */
using Assets.game.logic.ads;
using Assets.game.logic.account;
using Assets.game.logic.starterpack;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.store
{
      [AttachView("prefabs/store/DEV ActionButton Template")]
      public class StoreGodAdsToggleModel : ViewModel, IActionButtonModel
      {
            private readonly IAccount m_account = Locator.Resolve<IAccount>();

            public StoreGodAdsToggleModel(Key key) : base(key)
            {
            }

            public StoreActionType type => StoreActionType.DEV_Button;

            private IAtom<ITextButton> m_actionMem;
            public ITextButton action => Atom.Of(ref m_actionMem, () =>
            {
                  // The label is a constant atom. The click reads adsDisabled at that moment, so
                  // each press switches to the opposite state, and TryHideBanner runs after either
                  // branch.
                  return new TextButton(Atom.Value("toggle ads"), () =>
                  {
                        if (m_account.adsDisabled.value) m_account.EnableAds();
                        else m_account.DisableAds();
                        Locator.Resolve<Ads>().TryHideBanner();
                  });
            });
      }
}
