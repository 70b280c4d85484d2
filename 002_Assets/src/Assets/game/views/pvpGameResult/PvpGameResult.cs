/*
 * PvP result model with title, rating and double-reward text atoms, the backpack collection, and
 * quit and double actions. All are set in the constructor and have private setters, so consumers
 * can only read them.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using System;

namespace Assets.game.views.pvpGameResult {
	public class PvpGameResult : IPvpGameResult {
		public IAtom<string> title { get; private set; }
		public IAtom<string> rating { get; private set; }
		public IAtom<string> doubleText { get; private set; }
		public ICollectionViewModel backpack { get; private set; }
		public Action onQuit { get; private set; }
		public Action onDouble { get; private set; }

		public PvpGameResult(IAtom<string> title, IAtom<string> rating, IAtom<string> doubleText, ICollectionViewModel backpack, Action onQuit, Action onDouble) {
			this.title = title;
			this.rating = rating;
			this.doubleText = doubleText;
			this.backpack = backpack;
			this.onQuit = onQuit;
			this.onDouble = onDouble;
		}
	}
}
