/*
 * Animated alert dialog view. Awake wires the close button and the two action buttons to the
 * model. Each render copies the title and message text and shows or hides each button group
 * depending on whether the model supplies that button.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.alertBox {
	public class AlertBoxView : UIAnimatedView<IAlertBoxModel> {
		public Button m_closeButton;

		[Header("Texts")]
		public TMP_Text m_title;
		public TMP_Text m_message;

		[Header("Positive")]
		public GameObject m_positiveRoot;
		public Button m_positioveButton;
		public TMP_Text m_positiveText;

		[Header("Negative")]
		public GameObject m_negativeRoot;
		public Button m_negativeButton;
		public TMP_Text m_negativeText;

		protected override void Awake() {
			base.Awake();

			// Each lambda returns the model's action rather than the action itself, so the action
			// is read from whichever model is set when the lambda runs, not at Awake.
			m_closeButton.Click(() => model.OnClose);
			m_positioveButton.Click(() => model.positive.OnClick);
			m_negativeButton.Click(() => model.negative.OnClick);
		}

		protected override void Render() {
			base.Render();

			m_title.text = model.title.value;
			m_message.text = model.message.value;

			// A null button model hides the whole root, and its text atom is read only when the
			// button is present.
			var positiveActive = model.positive != null;
			m_positiveRoot.SetActive(positiveActive);
			if (positiveActive) {
				m_positiveText.text = model.positive.text.value;
			}

			var negativeActive = model.negative != null;
			m_negativeRoot.SetActive(negativeActive);
			if (negativeActive) {
				m_negativeText.text = model.negative.text.value;
			}
		}
	}
}
