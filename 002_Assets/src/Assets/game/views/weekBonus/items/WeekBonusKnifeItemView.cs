/*
 * Week bonus cell for a knife reward. It sets the model's icon sprite on top of the base day and
 * state rendering.
 */
using DraneTro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.weekBonus.items
{
    public sealed class WeekBonusKnifeItemView : WeekBonusItemView<IWeekBonusKnifeItemViewModel>
    {
        [NotNull]
        public Image m_icon;

        protected override void Render()
        {
            base.Render();

            m_icon.sprite = model.icon.value;
        }
    }    
}
