/*
 * Keyed store item for a starter pack that shows its price and time left; the buy button calls the
 * model's Buy. Unlike the other store items here, it does not override CalcSize.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
    public class StoreStarterpackItemView : KeyedUIView<IStoreStarterpackModel>
    {
        [Header("Texts")]
        [SerializeField, NotNull] private TMP_Text m_timeLeftText;
        [SerializeField, NotNull] private TMP_Text m_priceText;

        [Header("Buttons")]
        [SerializeField, NotNull] private Button m_buyButton;

        protected override void Awake()
        {
            base.Awake();
            // The lambda reads model at click time, not during Awake.
            m_buyButton.Click(() => model.Buy);
        }

        protected override void Render()
        {
            base.Render();
            m_priceText.text = model.price;
            m_timeLeftText.text = model.timeLeft;
        }
    }
}
