/*
 * Week-bonus contract exposing item array, grab flag and time-left IAtoms plus an onGrab action.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.weekBonus {
    public interface IWeekBonusViewModel {
        IAtom<IWeekBonusItemViewModel[]> items { get; }
        IAtom<bool> canGrab { get; }
        IAtom<string> timeLeft { get; }
        Action onGrab { get; }
    }
}
