/*
 * Store contract exposing its whole grid as one ICollectionViewModel.
 */
using DraneTro.Async;
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.store {
    public interface IStoreModel {
        ICollectionViewModel grid { get; }
    }
}
