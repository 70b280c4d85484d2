/*
 * Keyed view model for one set panel, with settable atoms for the title, revealed flag, revealed
 * text, preview sprite, and the item models that ThreeItemSetView places.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.sets {
	public class SetsPanelViewModel : ViewModel, ISetsPanelViewModel {
		public SetsPanelViewModel(Key key) : base(key) {}

		public IAtom<string> title { get; set; }
		public IAtom<bool> revealed { get; set; }
		public IAtom<string> revealedTitle { get; set; }
		public IAtom<Sprite> preview { get; set; }
		public IAtom<IHasKey[]> items { get; set; }
	}
}
