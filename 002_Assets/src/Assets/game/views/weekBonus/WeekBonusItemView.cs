/*
 * Base view for one weekly-bonus day cell, generic over its item model type. Render writes the day
 * label. It then switches the unlocked, tomorrow and today objects on or off by comparing the
 * item's state; each object is optional and skipped when unassigned.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;

namespace Assets.game.views.weekBonus
{
    public class WeekBonusItemView<TWeekBonusItemViewModel> : KeyedUIView<TWeekBonusItemViewModel>
        where TWeekBonusItemViewModel : IWeekBonusItemViewModel
    {
        [NotNull] 
        public TMP_Text m_dayText;

        public GameObject m_unlocked;
        public GameObject m_tomorrow;
        public GameObject m_today;

        protected override void Render()
        {
            base.Render();

            m_dayText.text = model.day.value;
            // The state is read once so that all three checks use the same value.
            var state = model.state.value;

            if (m_unlocked)
                m_unlocked.SetActive(state < WeekBonusItemState.Tomorrow);

            if (m_tomorrow)
                m_tomorrow.SetActive(state == WeekBonusItemState.Tomorrow);

            if (m_today)
                m_today.SetActive(state == WeekBonusItemState.Today);
        }
    }
}
