/*
 * Lose-screen model holding the level label, the backpack collection and three actions. OnRelive,
 * OnReplay and OnQuit each forward to their stored action through TryInvoke, so the view calls
 * methods rather than reading the actions.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.gameLose {
	public class GameLose : IGameLose {
		public IAtom<string> levelNum { get; }
		public ICollectionViewModel backpack { get; }
		public Action onRelive { get; }
		public Action onReplay { get; }
		public Action onQuit { get; }

		public GameLose(IAtom<string> levelNum, ICollectionViewModel backpack, Action onRelive, Action onReplay, Action onQuit) {
			this.levelNum = levelNum;
			this.backpack = backpack;
			this.onRelive = onRelive;
			this.onReplay = onReplay;
			this.onQuit = onQuit;
		}

		public void OnQuit() {
			onQuit.TryInvoke();
		}

		public void OnRelive() {
			onRelive.TryInvoke();
		}

		public void OnReplay() {
			onReplay.TryInvoke();
		}
	}
}
