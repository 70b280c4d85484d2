using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Model of the currency collection view.
    /// </summary>
    public class CollectionCurrencyViewModel : ViewModel, ICollectionCurrencyViewModel
    {
        /// <summary>
        /// Constructor of the model for the currency view of the collection.
        /// </summary>
        /// <param name="key">Key of the view model.</param>
        public CollectionCurrencyViewModel(Key key) : base(key) { }

        /// <summary>
        /// Amount of currency.
        /// </summary>
        public IAtom<int> amount { get; set; }

        /// <summary>
        /// Type of the currency.
        /// </summary>
        public IAtom<string> type { get; set; }
    }
}
