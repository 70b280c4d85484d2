/*
 * Week-bonus item variant that adds a Sprite icon IAtom.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.weekBonus.items {
    public interface IWeekBonusCharacterItemViewModel : IWeekBonusItemViewModel {
        IAtom<Sprite> icon { get; }
    }
}
