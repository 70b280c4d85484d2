/*
 * Animated view that renders the model's items into a horizontal items view and exposes the world
 * position of m_image through imagePoint.
 */
using Assets.game.views.collection;
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.joystick {
	public class JoystickView : UIAnimatedView<IJoystickModel> {
		public CollectionHorizontalItemsView m_items;
		public GameObject m_image;

		public Vector3 imagePoint => m_image.transform.position;

		protected override void Render() {
			base.Render();

			m_items.model = model.items;
		}
	}
}
