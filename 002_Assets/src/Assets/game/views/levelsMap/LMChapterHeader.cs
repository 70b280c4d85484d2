using DraneTro.Async;

namespace Assets.game.views.levelsMap
{
    /// <summary>
    /// Model of the header of the chapter list item view.
    /// </summary>
    public class LMChapterHeader : ILMChapterHeader
    {
        /// <summary>
        /// Number of the chapter's atom.
        /// </summary>
        public IAtom<string> num { get; private set; }

        /// <summary>
        /// Name of the chapter's atom.
        /// </summary>
        public IAtom<string> name { get; private set; }

        /// <summary>
        /// ctor of chapter's header.
        /// </summary>
        /// <param name="num">Num with atom of the chapter.</param>
        /// <param name="name">Name with atom of the chapter.</param>
        public LMChapterHeader(IAtom<string> num, IAtom<string> name)
        {
            // Both atoms are stored as given; the header view reads their values when it renders.
            this.num  = num;
            this.name = name;
        }
    }
}
