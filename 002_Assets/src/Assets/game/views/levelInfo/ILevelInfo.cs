/*
 * Level info model: star rows, the level number, a reward text and a play handler.
 */
using DraneTro.Async;

namespace Assets.game.views.levelInfo
{
	public interface ILevelInfo
	{
		ILevelInfoStar[] stars { get; }
		IAtom<string> levelNum { get; }
		IAtom<string> reward { get; }
		void OnPlay();
	}
}
