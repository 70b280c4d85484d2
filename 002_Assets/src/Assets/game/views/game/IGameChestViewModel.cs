/*
 * In-game chest model: an observable title and an unlock click.
 */
using DraneTro.Async;

namespace Assets.game.views.game
{
	public interface IGameChestViewModel
	{
		IAtom<string> title { get; }
		void OnUnlockClick();
    }
}
