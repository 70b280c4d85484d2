/*
 * Developer store button that toggles the current starter pack. It hides the pack when one is
 * active and renews it otherwise.
 */
using Assets.game.logic.starterpack;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.store
{
      [AttachView("prefabs/store/DEV ActionButton Template")]
      public class StoreGodStarterpackRenewModel : ViewModel, IActionButtonModel
      {
            private readonly Starterpack m_starterpack = Locator.Resolve<Starterpack>();

            public StoreGodStarterpackRenewModel(Key key) : base(key)
            {
            }

            public StoreActionType type => StoreActionType.DEV_Button;

            private IAtom<ITextButton> m_actionAtom;
            public ITextButton action => Atom.Of(ref m_actionAtom, () =>
            {
                  return new TextButton(Atom.Value("toggle starter"), () =>
                  {
                        // The state is checked on each press, so repeated presses alternate
                        // between Hide and Renew as long as those calls change isCurrentActive.
                        if (m_starterpack.isCurrentActive) m_starterpack.Hide();
                        else m_starterpack.Renew();
                  });
            });
      }
}
