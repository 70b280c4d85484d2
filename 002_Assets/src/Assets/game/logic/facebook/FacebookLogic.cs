/*
 * Holds the Facebook connection state in an atom. The constructor creates the API through the
 * factory and runs Check after initialization. Connect sets Connecting, then runs Check on both
 * success and failure, so the state always ends as Connected or NotConnected from what
 * CheckConnected reports.
 */
using DraneTro.Async;

namespace Assets.game.logic.facebook {
	public class FacebookLogic {
		public enum State {
			NotConnected,
			Connecting,
			Connected
		}
		
		private readonly IMutableAtom<State> _connectState;
		public State ConnectState => _connectState.value;

		private readonly IFacebookApi _api;

		public FacebookLogic() {
			_connectState = Atom.Value(State.NotConnected);
			_api = FacebookApiFactory.Create();
			_api.Initialize(Check);
		}
		
		public void Connect() {
			_connectState.value = State.Connecting;
			_api.Connect(Check, Check);
		}

		private void Check() {
			_api.CheckConnected(connected => {
				_connectState.value = connected
					? State.Connected
					: State.NotConnected;
			});
		}
	}
}
