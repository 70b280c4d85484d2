/*
 * One star row: the star value, an unlocked flag and a reward text.
 */
using DraneTro.Async;

namespace Assets.game.views.levelInfo
{
	public interface ILevelInfoStar
	{
		IAtom<int> star { get; }
		IAtom<bool> unlocked { get; }
		IAtom<string> reward { get; }
	}
}
