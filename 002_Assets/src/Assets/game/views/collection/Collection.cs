using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Collection view class.
    /// </summary>
    public class Collection : ICollection
    {
        /// <summary>
        /// Collection Page.
        /// </summary>
        private readonly IMutableAtom<int> m_page;

        /// <summary>
        /// Set the page.
        /// </summary>
        public int page { get { return m_page.value; } set { m_page.value = value; } }

        /// <summary>
        /// Collection of Knives View Model.
        /// </summary>
        public ICollectionViewModel knives { get; private set; }

        /// <summary>
        /// Collection of characters view model.
        /// </summary>
        public ICollectionViewModel characters { get; private set; }

        /// <summary>
        /// Collection of boxes of the view model.
        /// </summary>
        public ICollectionViewModel boxes { get; private set; }

        /// <summary>
        /// Collection view constructor.
        /// </summary>
        /// <param name="knives">List of knives available in the collection.</param>
        /// <param name="characters">List of available characters.</param>
        /// <param name="boxes">A list of available in the collection boxes.</param>
        /// <param name="page">The current page of the collection.</param>
        public Collection(ICollectionViewModel knives, ICollectionViewModel characters, ICollectionViewModel boxes, AtomPullWithRequest<int> page = null)
        {
            // Without a supplied atom, the page starts from a new one that falls back to 0, the
            // knives page.
            m_page = Atom.New(page ?? (page = new AtomPullWithRequest<int>(next => next.GetValueOrDefault(0))));

            // The three lists are stored as given and handed to the view only for the open page.
            this.knives      = knives;
            this.characters  = characters;
            this.boxes       = boxes;
        }
    }
}
