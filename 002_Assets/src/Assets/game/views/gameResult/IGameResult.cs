/*
 * Win screen model: a level text, the star count, reward texts, the backpack, double-take and
 * new-record flags, and take, double-take and replay handlers.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.gameResult
{
	public interface IGameResult
	{
		IAtom<string> levelNum { get; }
		IAtom<int> stars { get; }
		IAtom<string> starsReward { get; }
		IAtom<string> doubleTakeReward { get; }
		ICollectionViewModel backpack { get; }
		IAtom<bool> canDoubleTake { get; }
		IAtom<bool> newRecord { get; }
		void OnTake();
		void OnDoubleTake();
		void OnReplay();
	}
}
