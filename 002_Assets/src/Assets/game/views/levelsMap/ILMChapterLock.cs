/*
 * One chapter unlock condition: an unlocked flag and a description text.
 */
using DraneTro.Async;

namespace Assets.game.views.levelsMap
{
	public interface ILMChapterLock
	{
		IAtom<bool> unlocked { get; }
		IAtom<string> description { get; }
	}
}
