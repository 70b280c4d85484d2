/*
 * Control picker model: one action for the joystick and one for the finger.
 */
using System;

namespace Assets.game.views.gameChooseControl
{
	public interface IGameChooseControl
	{
		Action onJoystick { get; }
		Action onFinger { get; }
	}
}
