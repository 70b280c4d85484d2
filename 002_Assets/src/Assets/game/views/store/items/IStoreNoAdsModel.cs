using DraneTro.Arch.View;

namespace Assets.game.views.store.items {
    /// <summary>
    /// The no-ads store card; it is left out of the grid while not visible.
    /// </summary>
    public interface IStoreNoAdsModel : IHasKey, IHasVisibility {
    }
}
