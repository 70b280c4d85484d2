/*
 * Immutable model for WeekBonusView. It holds the observable item list, grab flag and time-left
 * text, plus the grab callback, all fixed at construction.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.weekBonus
{
    using System;

    public class WeekBonusViewModel : IWeekBonusViewModel
    {
        public IAtom<IWeekBonusItemViewModel[]> items { get; private set; }
        public IAtom<bool> canGrab { get; private set; }
        public IAtom<string> timeLeft { get; private set; }
        public Action onGrab { get; private set; }

        /// <summary>
        /// The atoms are stored as given, so the view sees later changes to their values through
        /// them.
        /// </summary>
        public WeekBonusViewModel(IAtom<IWeekBonusItemViewModel[]> items, IAtom<bool> canGrab, IAtom<string> timeLeft,
            Action onGrab)
        {
            this.items = items;
            this.canGrab = canGrab;
            this.timeLeft = timeLeft;
            this.onGrab = onGrab;
        }
    }
}
