/*
 * Animated PvP result view. On each render it copies the rating, title and double text and passes
 * the backpack collection to a horizontal items view. Awake wires the quit and double buttons to
 * the model's actions.
 */
using Assets.game.views.collection;
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Assets.game.views.pvpGameResult {
	internal class PvpGameResultView : UIAnimatedView<IPvpGameResult> {
		[SerializeField][NotNull] private CollectionHorizontalItemsView m_backpackView;

		[Header("Texts")]
		[SerializeField][NotNull] private TMP_Text m_ratingText;
		[SerializeField][NotNull] private TMP_Text m_titleText;
		[SerializeField][NotNull] private TMP_Text m_doubleText;

		[Header("Buttons")]
		[SerializeField][NotNull] private Button m_quitButton;
		[SerializeField][NotNull] private Button m_doubleButton;

		/// <summary>
		/// World position of the double button, recomputed on each read.
		/// </summary>
		public Vector3 doubleTakePoint => m_doubleButton.transform.position; 

		protected override void Awake() {
			m_quitButton.Click(() => model.onQuit);
			m_doubleButton.Click(() => model.onDouble);
		}

		protected override void Render() {
			base.Render();

			m_backpackView.model = model.backpack;
			m_ratingText.text = model.rating.value;
			m_titleText.text = model.title.value;
			m_doubleText.text = model.doubleText.value;
		}
	}
}
