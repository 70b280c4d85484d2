using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters
{
	/// <summary>
	/// Placeholder entry shown after the last chapter of the map.
	/// </summary>
	public interface ILMComingSoonChapter : IHasKey
	{
	}
}
