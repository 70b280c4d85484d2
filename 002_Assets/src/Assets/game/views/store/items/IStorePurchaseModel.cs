/*
 * Keyed store purchase contract with an integer type, amount and price strings, and Buy.
 */
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.store.items {
    public interface IStorePurchaseModel : IHasKey {
        int type { get; }
        string amount { get; }
        string price { get; }
        void Buy();
    }
}
