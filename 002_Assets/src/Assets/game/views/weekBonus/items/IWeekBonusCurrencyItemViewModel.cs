/*
 * Week-bonus item variant that adds type and amount string IAtoms.
 */
using DraneTro.Async;

namespace Assets.game.views.weekBonus.items {
    public interface IWeekBonusCurrencyItemViewModel : IWeekBonusItemViewModel {
        IAtom<string> type { get; }
        IAtom<string> amount { get; }
    }
}
