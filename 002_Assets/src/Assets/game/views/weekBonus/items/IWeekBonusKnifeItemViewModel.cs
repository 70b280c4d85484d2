/*
 * Adds a Sprite icon IAtom to the base week-bonus item contract.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.weekBonus.items {
    public interface IWeekBonusKnifeItemViewModel : IWeekBonusItemViewModel {
        IAtom<Sprite> icon { get; }
    }
}
