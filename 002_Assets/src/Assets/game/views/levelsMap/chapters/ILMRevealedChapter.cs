/*
 * Revealed chapter cell: a header and its collection of level cells.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters
{
	public interface ILMRevealedChapter : IHasKey
	{
		ILMChapterHeader header { get; }
		ICollectionViewModel levels { get; }
	}
}
