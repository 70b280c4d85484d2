/*
 * Developer store button labelled "skip bonus". It calls SkipTimer on the AdsTimeBonus resolved
 * from the Locator, the same service type that StoreBonusModel reads its countdown and readiness
 * from.
 */
using Assets.game.logic.adsTimeBonus;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.store
{
      [AttachView("prefabs/store/DEV ActionButton Template")]
      public class StoreGodBonusRenewModel : ViewModel, IActionButtonModel
      {
            private readonly AdsTimeBonus m_bonus = Locator.Resolve<AdsTimeBonus>();

            public StoreGodBonusRenewModel(Key key) : base(key)
            {
            }

            /// <summary>
            /// Reports DEV_Button as its store action type, like the other developer toggles.
            /// </summary>
            public StoreActionType type => StoreActionType.DEV_Button;

            private IAtom<ITextButton> m_actionButton;
            public ITextButton action => Atom.Of(ref m_actionButton, () =>
            {
                  return new TextButton(Atom.Value("skip bonus"), () =>
                  {
                        m_bonus.SkipTimer();
                  });
            });
      }
}
