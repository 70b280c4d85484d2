/*
 * Keyed week-bonus day contract; WeekBonusItemState numbers its states explicitly, from Earlier as
 * 1 to Later as 4.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.weekBonus {
    public enum WeekBonusItemState : int {
        Earlier = 1,
        Today = 2,
        Tomorrow = 3,
        Later = 4
    }
    
    public interface IWeekBonusItemViewModel : IHasKey {
        IAtom<string> day { get; }
        IAtom<WeekBonusItemState> state { get; }
    }
}
