/*
 * Keyed, visibility-aware starterpack contract with time-left and price strings and Buy.
 */
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.store.items {
    public interface IStoreStarterpackModel : IHasKey, IHasVisibility {
        string timeLeft { get; }
        string price { get; }

        void Buy();
    }
}
