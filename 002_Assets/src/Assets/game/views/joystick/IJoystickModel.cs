/*
 * Items collection and grab action, the same shape as IChestModel.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.joystick
{
	public interface IJoystickModel
	{
		ICollectionViewModel items { get; }
		Action onGrab { get; }
	}
}
