/*
 * View that passes the model's Sets collection to the scroll list on each render.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.game.views.sets {
	public class SetsView : UIView<ISetsViewModel> {
		[SerializeField]
		private SetsPanelsView m_setsView;

		protected override void Render() {
			m_setsView.model = model.Sets;
		}
	}
}
