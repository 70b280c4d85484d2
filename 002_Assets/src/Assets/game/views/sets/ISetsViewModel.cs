/*
 * Exposes the collection of sets as a single ICollectionViewModel.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.sets {
    public interface ISetsViewModel {
        ICollectionViewModel Sets { get; }
    }
}
