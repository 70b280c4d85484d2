/*
 * Animated alert view whose text field and the model's mutable input atom are kept in step in both
 * directions. Awake wires the two buttons and a change listener that pushes typed text into the
 * atom, and Render pushes the atom's value back into the field. When a model is set, field
 * activation and selection are handed to Timer.Run. The field is deactivated before the model
 * resets.
 */
using System;
using Assets.game.views.alertBox;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.alertBox {
	public class AlertInputBoxView : UIAnimatedView<IAlertInputBoxModel> {
		[Header("Texts")]
		public TMP_Text m_title;
		public TMP_Text m_message;
		public TMP_Text m_subMessage;

		[Header("Positive")]
		public GameObject m_positiveRoot;
		public Button m_positioveButton;
		public TMP_Text m_positiveText;

		[Header("Negative")]
		public GameObject m_negativeRoot;
		public Button m_negativeButton;
		public TMP_Text m_negativeText;

		[Header("InputField")]
		public TMP_InputField m_inputField;

		protected override void Awake() {
			base.Awake();

			m_positioveButton.Click(() => model.positive.OnClick);
			m_negativeButton.Click(() => model.negative.OnClick);
			m_inputField.onValueChanged.AddListener(text => {
				// Writes only when the text differs, so the write-back below cannot keep
				// re-entering this listener with the same value.
				if(!string.Equals(model.input.value, text, StringComparison.InvariantCulture)) {
					model.input.value = text;
					// Reads the value back from the atom after assigning it, so the field shows
					// whatever the atom holds afterwards.
					m_inputField.text = model.input.value;
				}
			});
		}

		protected override void DidModelSet() {
			base.DidModelSet();

			Timer.Run(() => {
				m_inputField.ActivateInputField();
				m_inputField.Select();
			});
		}

		protected override void WillModelReset() {
			base.WillModelReset();

			m_inputField.DeactivateInputField();
		}

		protected override void Render() {
			base.Render();

			m_title.text = model.title.value;
			m_message.text = model.message.value;
			m_subMessage.text = model.subMessage.value;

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

			var input = model.input.value;
			// Assigns only when the text differs, because setting TMP_InputField.text to a new
			// value raises onValueChanged and reaches the listener wired in Awake.
			if(m_inputField.text != input)
				m_inputField.text = input;
		}
	}
}
