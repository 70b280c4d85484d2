/*
 * Lose screen model: a level number text, the backpack items, and relive, replay and quit
 * handlers.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.gameLose
{
	public interface IGameLose
	{
		IAtom<string> levelNum { get; }
		ICollectionViewModel backpack { get; }
		void OnRelive();
		void OnReplay();
		void OnQuit();
	}
}
