/*
 * Keyed store bonus contract with a time string, a ready flag and Open.
 */
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.store.items {
    public interface IStoreBonusModel : IHasKey {
        string time { get; }

        bool isReady { get; }

        void Open();
    }
}
