/*
 * PvP game model holding the joystick view model, a status text atom, an atom with the list of
 * progress values and the player's own mutable progress atom. All of them are passed in at
 * construction. PvpGameView reads Progress and MyProgress every frame.
 */
using Assets.game.views.game;
using DraneTro;
using DraneTro.Async;
using System;
using System.Collections.Generic;

namespace Assets.game.views.pvpGame {
	public class PvpGame : IPvpGame {
		private readonly IAtom<List<float>> _progress;
		private readonly IMutableAtom<float> _myProgress;

		public IGameJoystickViewModel joystick { get; private set; }
		public IMutableAtom<float> MyProgress { get; }
		public IAtom<string> status { get; private set; }
		public IAtom<List<float>> Progress { get; protected set; }


		public PvpGame(IGameJoystickViewModel joystick, IAtom<string> status, IAtom<List<float>> progress, IMutableAtom<float> myProgress) {
			_progress = progress;
			_myProgress = myProgress;
			MyProgress = myProgress;
			Progress = progress;
			this.joystick = joystick;
			this.status = status;
		}
	}
}
