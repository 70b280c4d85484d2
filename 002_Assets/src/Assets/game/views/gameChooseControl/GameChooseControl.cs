/*
 * Control-choice model holding two actions, one for joystick and one for finger, set once at
 * construction and exposed read-only.
 */
using DraneTro;
using DraneTro.Async;
using System;

namespace Assets.game.views.gameChooseControl {
	public class GameChooseControl : IGameChooseControl {
		public Action onJoystick { get; private set; }
		public Action onFinger { get; private set; }

		public GameChooseControl(Action onJoystick, Action onFinger) {
			this.onJoystick = onJoystick;
			this.onFinger = onFinger;
		}
	}
}
