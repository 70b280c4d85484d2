/*
 * Locked chapter cell: a header, the level and star conditions, a canUnlock flag and an unlock
 * click.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.levelsMap.chapters
{
	public interface ILMLockedChapter : IHasKey
	{
		ILMChapterHeader header { get; }
		ILMChapterLock completeLevels { get; }
		ILMChapterLock collectStars { get; }
		IAtom<bool> canUnlock { get; }
		void OnUnlockClick();
	}
}
