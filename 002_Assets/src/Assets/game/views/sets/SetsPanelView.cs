/*
 * Keyed panel for one item set. On each render it passes its own model to the nested three-item
 * view, chooses the revealed or locked image, and fills the texts and preview. It then resizes its
 * height to match the nested view.
 */
using Assets.game.views.collection;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.sets {
	public class SetsPanelView : KeyedUIView<ISetsPanelViewModel> {
		[SerializeField]
		private ThreeItemSetView threeItemSetView;
		[SerializeField]
		private TMP_Text collectionName;
		[SerializeField]
		private TMP_Text revealedText;
		[SerializeField]
		private ImageSet imageSet;
		[SerializeField]
		private Image m_preview;

		protected override void Render() {
			base.Render();
			threeItemSetView.model = model;
			imageSet.SetImage(model.revealed.value ? "revealed" : "locked");
			collectionName.text = model.title.value;
			revealedText.text = model.revealedTitle.value;
			m_preview.sprite = model.preview.value;
			// Height follows the nested view's rect height, while the width keeps its current
			// sizeDelta.
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, threeItemSetView.GetSizeVertical());
		}

		/// <summary>
		/// Ignores the model argument and measures from this instance's current rect and nested
		/// view.
		/// </summary>
		public override Vector2 CalcSize(ISetsPanelViewModel model) {
			return new Vector2(rectTransform.rect.size.x, threeItemSetView.GetSizeVertical());
		}
	}
}
