using System;
using UnityEngine;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Model to display the rewards received for completion of levels in the form of a collection.
    /// </summary>
    public class CollectionLevelViewModel : ViewModel, ICollectionLevelViewModel
    {
        /// <summary>
        /// Reward Constructor.
        /// </summary>
        /// <param name="key">Key of the view model.</param>
        public CollectionLevelViewModel(Key key) : base(key) { }

        /// <summary>
        /// Image preview collection reward.
        /// </summary>
        public IAtom<Sprite> preview { get; set; }

        /// <summary>
        /// Was the data opened.
        /// </summary>
        public IAtom<bool> revealed { get; set; }

        /// <summary>
        /// Is this reward selected.
        /// </summary>
        public IAtom<bool> active { get; set; }

        /// <summary>
        /// Show images as new.
        /// </summary>
        public IAtom<bool> isNew { get; set; }

        /// <summary>
        /// Level Lock Help Text.
        /// </summary>
        public IAtom<string> requirement { get; set; }

        /// <summary>
        /// Click delegate of the image.
        /// </summary>
        public Action onSelectClick { get; set; }

        /// <summary>
        /// Trying to press the image call.
        /// </summary>
        public void OnSelectClick()
        {
            // TryInvoke is used so an unset select action is ignored.
            onSelectClick.TryInvoke();
        }
    }
}
