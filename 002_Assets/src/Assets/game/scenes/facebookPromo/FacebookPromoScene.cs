/*
 * Shows a promo screen that invites the player to connect Facebook and rewards the first
 * successful connect. The view model gets a computed connect state, which is read from the
 * ConnectFacebook tutorial flag and the connection state of FacebookLogic. It also gets three
 * callbacks: one starts the connect and two run GrantAwardsAndClose. The tutorial flag is the
 * state both paths share: once it is completed, the screen reports None and any further grant call
 * does nothing.
 */
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.facebook;
using Assets.game.logic.tutorial;
using Assets.game.model.facebookPromo;
using Assets.game.views.facebookPromo;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.facebookPromo
{
    internal class FacebookPromoScene : SingleViewScene<FacebookPromoView, FacebookPromoViewModel>
    {
        private readonly Tutorial _tutorial = Locator.Resolve<Tutorial>();
        private readonly FacebookLogic _facebookLogic = Locator.Resolve<FacebookLogic>();
        private readonly FacebookPromoDef _facebookPromoDef = Locator.Resolve<FacebookPromoDef>();

        public FacebookPromoScene()
        {
            CreateView(Defines.UI.FacebookPromo, CreateFacebookPromo);
        }

        private FacebookPromoViewModel CreateFacebookPromo(BuildContext context)
        {
            return new FacebookPromoViewModel(GlobalKey.Of<FacebookPromoViewModel>(),
                Atom.Func(() =>
                {
                    // The guards are checked top to bottom, so a completed tutorial wins over any
                    // connection state: completed plus Connected gives None, not Grab. A
                    // FacebookLogic state outside the three listed ones throws.
                    switch (true)
                    {
                        case true when _tutorial.Get(Defines.Tutorial.ConnectFacebook).completed:
                            return FacebookPromoViewModel.ConnectState.None;

                        case true when _facebookLogic.ConnectState == FacebookLogic.State.NotConnected:
                            return FacebookPromoViewModel.ConnectState.Connect;

                        case true when _facebookLogic.ConnectState == FacebookLogic.State.Connecting:
                            return FacebookPromoViewModel.ConnectState.Connecting;

                        case true when _facebookLogic.ConnectState == FacebookLogic.State.Connected:
                            return FacebookPromoViewModel.ConnectState.Grab;

                        default:
                            throw new System.ArgumentOutOfRangeException();
                    }
                }),
                GrantAwardsAndClose,
                () => _facebookLogic.Connect(),
                GrantAwardsAndClose
            );
        }

        private void GrantAwardsAndClose()
        {
            // Both grant callbacks end up here, and this check makes the reward one-shot: after
            // the tutorial is completed, repeated taps grant nothing.
            if (_tutorial.Get(Defines.Tutorial.ConnectFacebook).completed) return;

            var awards = _facebookPromoDef.connectAwards;

            // The chain runs in order. It routes back first, then runs a GrantAwardCommand for
            // each award. Only after that does it mark the tutorial complete, and last it opens
            // one grab popup for each award.
            Future.Value()
                .Then(() => router.RouteBack(this))
                .Then(() => Future.ForEach(awards, award => new GrantAwardCommand(award).Execute()))
                .Then(() => _tutorial.Get(Defines.Tutorial.ConnectFacebook).Complete())
                .Then(() => Future.ForEach(awards, award => router.OpenGrab(Localization.Localize("YOUR_AWARD"), award, true)));
        }
    }
}
