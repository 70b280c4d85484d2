using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters
{
    /// <summary>
    /// Coming soon view's class of the map scene.
    /// </summary>
    public sealed class LM_ComingSoonChapterView : KeyedUIView<ILMComingSoonChapter> { }
}
