/*
 * Animated view offering a choice between joystick and finger control. Awake wires each button to
 * the matching model action through a lambda, so the action is read from the current model when
 * clicked. There is no render override.
 */
using Assets.game.views.gameChooseControl;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Assets.game.views.gameChooseControl {
	public class GameChooseControlView : UIAnimatedView<IGameChooseControl> {
		[Header("Buttons")]
		[SerializeField][NotNull] private Button m_joystickButton;
		[SerializeField][NotNull] private Button m_fingerButton;

		protected override void Awake() {
			base.Awake();

			m_joystickButton.Click(() => model.onJoystick);
			m_fingerButton.Click(() => model.onFinger);
		}
	}
}
