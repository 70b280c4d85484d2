/*
 * Star-rating view. Each star button sets the model's stars atom to its 1-based number. Render
 * turns on only the selected star's image set and enables the rate button once a star is chosen.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine.UI;

namespace Assets.game.views.rateUs {
	public sealed class RateUsView : UIView<RateUsViewModel> {
		public Button m_rateUsButton;
		public Button m_cancelButton;
		public Button[] m_starButtons; 
		public ImageSet[] m_starSets;

		protected override void Awake() {
			base.Awake();
			m_rateUsButton.Click(() => model.onRateUsClick);
			m_cancelButton.Click(() => model.onCancel);

			for (int i = 0; i < m_starButtons.Length; i++) {
				// Copied in each iteration so every listener captures its own value; button 0 sets
				// 1 and button 2 sets 3.
				int star = i + 1;
				m_starButtons[i].onClick.AddListener(() => {
					model.stars.value = star;
				});
			}
		}

		protected override void Render() {
			base.Render();

			// Null means no star chosen yet and counts as 0, which leaves every set off and the
			// rate button disabled.
			var star = model.stars.value ?? 0;

			for (int i = 0; i < m_starSets.Length; i++) {
				m_starSets[i].SetImage(star - 1 == i ? "on" : "off");
			}

			m_rateUsButton.interactable = star != 0;
		}
	}
}
