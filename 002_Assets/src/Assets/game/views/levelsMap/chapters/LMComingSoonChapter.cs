using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters
{
    /// <summary>
    /// Coming soon model's class of the map scene.
    /// </summary>
    public class LMComingSoonChapter : ViewModel, ILMComingSoonChapter
    {
        /// <summary>
        /// Coming soon model's ctor.
        /// </summary>
        /// <param name="key">Key of the view model.</param>
        public LMComingSoonChapter(Key key) : base(key) { }
    }
}
