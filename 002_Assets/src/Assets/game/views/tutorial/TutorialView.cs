/*
 * Animated tutorial view whose only behaviour is wiring the next button to the model's OnNextClick
 * in Awake.
 */
using Assets.game.views.tutorial;
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine.UI;
using UnityEngine;
using TMPro;

namespace Assets.game.views.tutorial {
	public sealed class TutorialView : UIAnimatedView<ITutorialViewModel> {
		public Button m_nextButton;

		protected override void Awake() {
			base.Awake();

			m_nextButton.Click(() => model.OnNextClick);
		}
	}
}
