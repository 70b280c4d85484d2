/*
 * Joystick model holding an item collection and a grab action, both set once at construction.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;

namespace Assets.game.views.joystick {
	public class JoystickModel : IJoystickModel {
		public ICollectionViewModel items { get; private set; }
		public Action onGrab { get; private set; }

		public JoystickModel(ICollectionViewModel items, Action onGrab) {
			this.items = items;
			this.onGrab = onGrab;
		}
	}
}
