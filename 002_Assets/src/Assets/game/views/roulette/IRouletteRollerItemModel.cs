/*
 * Contract for one roulette entry exposing three string IAtoms and one Sprite IAtom.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.roulette {
    public interface IRouletteRollerItemModel {
        IAtom<string> type { get; }
        IAtom<string> amount { get; }
        IAtom<string> itemRarity { get; }
        IAtom<Sprite> itemSprite { get; }
    }
}
