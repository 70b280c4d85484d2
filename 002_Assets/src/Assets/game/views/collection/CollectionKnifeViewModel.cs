using System;
using UnityEngine;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Model of the knife of the collection.
    /// </summary>
    public class CollectionKnifeViewModel : ViewModel, ICollectionKnifeViewModel
    {
        /// <summary>
        /// Knife status.
        /// </summary>
        public IAtom<KnifeState> state { get; private set; }

        /// <summary>
        /// Knife price.
        /// </summary>
        public IAtom<string> price { get; private set; }

        /// <summary>
        /// The rarity of the knife.
        /// </summary>
        public IAtom<string> rarity { get; private set; }

        /// <summary>
        /// Image of the knife.
        /// </summary>
        public IAtom<Sprite> sprite { get; private set; }

        /// <summary>
        /// Level Lock Help Text.
        /// </summary>
        public IAtom<string> requirement { get; private set; }

        /// <summary>
        /// Touching the knife.
        /// </summary>
        public Action onTap { get; private set; }

        /// <summary>
        /// Constructor for the model of the knife of the collection view.
        /// </summary>
        /// <param name="key">Knife key.</param>
        /// <param name="state">The knife condition.</param>
        /// <param name="price">Price of the knife.</param>
        /// <param name="rarity">The rarity of the knife.</param>
        /// <param name="sprite">Image of the knife.</param>
        /// <param name="requirement">Requirements for lock.</param>
        /// <param name="onTap">Click on a knife.</param>
        public CollectionKnifeViewModel(Key key, IAtom<KnifeState> state, IAtom<string> price, IAtom<string> rarity, IAtom<Sprite> sprite, IAtom<string> requirement, Action onTap) : base(key)
        {
            // All atoms and the tap action are stored as given; the knife view reads them on each
            // render.
            this.state      = state;
            this.price      = price;
            this.rarity     = rarity;
            this.sprite     = sprite;
            this.requirement = requirement;
            // The view binds this action directly, so it must not be null when tapped.
            this.onTap      = onTap;
        }
    }
}
