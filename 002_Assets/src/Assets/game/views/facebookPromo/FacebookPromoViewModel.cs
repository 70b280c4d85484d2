/*
 * Keyed view model for the promo, carrying a read-only connection state atom and the close,
 * connect and grab actions, all fixed at construction.
 */
using System;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.facebookPromo {
	public class FacebookPromoViewModel : ViewModel {
		public IAtom<ConnectState> State { get; }

		public Action OnClose { get; }
		public Action OnConnect { get; }
		public Action OnGrab { get; }

		public FacebookPromoViewModel(Key key, IAtom<ConnectState> state, Action onClose, Action onConnect, Action onGrab) : base(key) {
			State = state;
			OnClose = onClose;
			OnConnect = onConnect;
			OnGrab = onGrab;
		}

		/// <summary>
		/// None hides every control in FacebookPromoView, and each other state shows its one
		/// matching control.
		/// </summary>
		public enum ConnectState {
			None,
			Connect,
			Connecting,
			Grab
		}
	}
}
