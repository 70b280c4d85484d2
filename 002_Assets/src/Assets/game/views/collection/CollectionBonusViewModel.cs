using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Model of opening award view.
    /// </summary>
    public class CollectionBonusViewModel : ViewModel, ICollectionBonusViewModel
    {
        /// <summary>
        /// Constructor of the model for the bonus view of the collection.
        /// </summary>
        /// <param name="key">Bonus key.</param>
        public CollectionBonusViewModel(Key key) : base(key) { }

        /// <summary>
        /// Has the bonus been opened.
        /// </summary>
        public IAtom<bool> revealed { get; set; }

        /// <summary>
        /// Action to be performed when you receive a reward.
        /// </summary>
        public Action onGrabClick { get; set; }

        /// <summary>
        /// Action to be performed to display information about remuneration.
        /// </summary>
        public Action onInfoClick { get; set; }

        /// <summary>
        /// Invokes the grab action if it is set.
        /// </summary>
        public void OnGrabClick()
        {
            // TryInvoke is used so an unset action is ignored.
            onGrabClick.TryInvoke();
        }

        /// <summary>
        /// Invokes the info action if it is set.
        /// </summary>
        public void OnInfoClick()
        {
            // Like grab, an unset info action is ignored when clicked.
            onInfoClick.TryInvoke();
        }
    }
}
