/*
 * Joystick view whose only operation is showing or hiding it.
 */
using DraneTro.Async;

namespace Assets.game.views.game
{
	public interface IGameJoystickView
	{
		void SetVisible(bool visible);
	}
}
