/*
 * Level grid cell: number and time texts, an unlocked flag, a star count and a click handler.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.gridItems
{
	public interface ILMLevel : IHasKey
	{
		IAtom<string> num { get; }
		IAtom<string> time { get; }
		IAtom<bool> unlocked { get; }
		IAtom<int> stars { get; }
		void OnClick();
	}
}
