/*
 * Animated chest view. On each render it hands the model's item collection to a horizontal items
 * view, and it wires the grab button to the model's onGrab.
 */
using Assets.game.views.collection;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Tweens;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.chest {
	public class ChestView : UIAnimatedView<IChestModel> {
		public CollectionHorizontalItemsView m_items;
		public Button m_grabButton;

		/// <summary>
		/// World position of the grab button's transform, read fresh on each access.
		/// </summary>
		public Vector3 grabPoint => m_grabButton.transform.position;

		protected override void Awake() {
			base.Awake();

			m_grabButton.Click(() => model.onGrab);
		}

		protected override void Render() {
			base.Render();

			m_items.model = model.items;
		}
	}
}
