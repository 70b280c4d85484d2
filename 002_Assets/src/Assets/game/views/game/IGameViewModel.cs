/*
 * In-game screen model: settings, backpack and jump actions plus chest, gold and joystick
 * sub-models.
 */
using System;
using Assets.game.views.currencies;

namespace Assets.game.views.game
{
	public interface IGameViewModel
	{
		Action onSettingsClick { get; }
		Action onBackpackClick { get; }
		Action onJump { get; }
		IGameChestViewModel chest { get; }
		ICurrencyModel gold { get; }
		IGameJoystickViewModel joystick { get; }
	}
}
