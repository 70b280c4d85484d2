/*
 * Immutable holder for the HUD's child models (chest, gold, joystick) and the jump, settings and
 * backpack callbacks that GameView reads in Render and in its button handlers; all are set once in
 * the constructor.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.game
{
	public class GameViewModel : IGameViewModel
	{
		public IGameChestViewModel chest { get; private set; }
        public currencies.ICurrencyModel gold { get; private set; }

		public IGameJoystickViewModel joystick { get; private set; }
    
		public Action onJump { get; private set; }
		public Action onSettingsClick { get; private set; }
		public Action onBackpackClick { get; private set; }

		public GameViewModel(IGameChestViewModel chest, currencies.ICurrencyModel gold, IGameJoystickViewModel joystick, Action onJump, Action onSettingsClick, Action onBackpackClick)
		{
			this.chest = chest;
			this.gold = gold;
			this.onSettingsClick = onSettingsClick;
			this.onBackpackClick = onBackpackClick;
			this.onJump = onJump;
			this.joystick = joystick;
		}
	}
}
