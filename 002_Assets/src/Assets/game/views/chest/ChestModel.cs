/*
 * Chest model set once at construction, holding the item collection shown by ChestView and the
 * action its grab button runs.
 */
using DraneTro.Async;
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.chest {
	public class ChestModel : IChestModel {
		public ICollectionViewModel items { get; private set; }
		public Action onGrab { get; private set; }

		public ChestModel(ICollectionViewModel items, Action onGrab) {
			this.items = items;
			this.onGrab = onGrab;
		}
	}
}
