/*
 * Levels map model: a collection of chapter cells.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap
{
	public interface ILevelMap
	{
		ICollectionViewModel chapters { get; }
	}
}
