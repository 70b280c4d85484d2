/*
 * Joystick model: onMove takes the movement as a Vector2.
 */
using System;
using UnityEngine;

namespace Assets.game.views.game
{
	public interface IGameJoystickViewModel
	{
		Action<Vector2> onMove { get; }
	}
}
