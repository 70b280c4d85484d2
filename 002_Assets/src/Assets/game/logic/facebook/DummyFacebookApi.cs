/*
 * IFacebookApi that touches no SDK. Initialize and CheckConnected answer at once. Connect sets the
 * flag immediately and calls onConnected one second later, and never calls onFailedToConnect.
 */
using System;
using DraneTro.Async;

namespace Assets.game.logic.facebook {
	public class DummyFacebookApi : IFacebookApi {
		private bool _connected;
		
		public void Initialize(Action callback) => callback();
		public void CheckConnected(Action<bool> callback) => callback(_connected);

		public void Connect(Action onConnected, Action onFailedToConnect) {
			_connected = true;
			Timer.Delayed(1f, onConnected);
		}
	}
}
