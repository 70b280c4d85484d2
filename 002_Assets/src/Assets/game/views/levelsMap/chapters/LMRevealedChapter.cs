using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters
{
    /// <summary>
    /// Model of a chapter view that is opened.
    /// </summary>
    public class LMRevealedChapter : ViewModel, ILMRevealedChapter
    {
        /// <summary>
        /// Is this chapter unlocked.
        /// </summary>
        public bool unlocked { get; }

        /// <summary>
        /// Chapter header.
        /// </summary>
        public ILMChapterHeader header { get; private set; }

        /// <summary>
        /// A list of chapter levels.
        /// </summary>
        public ICollectionViewModel levels { get; private set; }

        /// <summary>
        /// Constructor of a chapter view of the map scene.
        /// </summary>
        /// <param name="key">Chapter key.</param>
        /// <param name="header">Chapter header.</param>
        /// <param name="levels">List of Levels</param>
        /// <param name="unlocked">Is this chapter unlocked</param>
        public LMRevealedChapter(Key key, ILMChapterHeader header, ICollectionViewModel levels, bool unlocked) : base(key)
        {
            // The unlocked flag is fixed at construction and read by the chapter list to find its
            // scroll target.
            this.header     = header;
            this.levels     = levels;
            this.unlocked   = unlocked;
        }
    }
}
