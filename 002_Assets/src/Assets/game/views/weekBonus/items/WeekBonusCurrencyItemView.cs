/*
 * Week bonus cell for a currency reward. It writes the amount and shows only the roots whose type
 * string equals the model's currency type.
 */
using TMPro;
using UnityEngine;

namespace Assets.game.views.weekBonus.items
{
    using System;

    public sealed class WeekBonusCurrencyItemView : WeekBonusItemView<IWeekBonusCurrencyItemViewModel>
    {
        public TMP_Text m_amount;
        public CurrencyRoot[] m_roots;
        
        protected override void Render()
        {
            base.Render();

            m_amount.text = model.amount.value;
            var type = model.type.value;
            // Every root is visited, so the roots for the previous type are switched off when the
            // type changes.
            foreach (var root in m_roots)
            {
                root.gameObject.SetActive(root.type == type);
            }
        }

        /// <summary>
        /// Inspector-edited pair of a currency type key and the object shown for it. Duplicate keys
        /// enable several objects, and an unknown type enables none.
        /// </summary>
        [Serializable]
        public class CurrencyRoot
        {
            public string type;
            public GameObject gameObject;
        }
    }
}
