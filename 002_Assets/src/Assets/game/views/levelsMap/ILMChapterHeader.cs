/*
 * Chapter header texts: the chapter number and its name.
 */
using DraneTro.Async;

namespace Assets.game.views.levelsMap
{
	public interface ILMChapterHeader
	{
		IAtom<string> num { get; }
		IAtom<string> name { get; }
	}
}
