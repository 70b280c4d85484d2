/*
 * Grab-item store contract exposing title, currency and icon IAtoms, a three-state SelectType
 * atom, and separate grab and select click handlers.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.storeGrab {
    public enum SelectType {
        Unselectable,
        CanSelect,
        Selected
    }
    
    public interface IStoreGrabModel {
        IAtom<string> title { get; }
        IAtom<string> currencyIcon { get; }
        IAtom<string> currencyAmount { get; }
        IAtom<Sprite> itemIcon { get; }
        IAtom<SelectType> selectType { get; }

        void OnGrabClick();
        void OnSelectClick();
    }
}
