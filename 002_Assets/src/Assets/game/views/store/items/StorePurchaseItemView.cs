/*
 * Keyed store item for a purchase offer: Render writes the amount and price strings, the buy
 * button calls the model's Buy, and CalcSize returns the item's own rect size, ignoring the model.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using TMPro;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
    public class StorePurchaseItemView : KeyedUIView<IStorePurchaseModel>
    {
        [Header("Texts")]
        [SerializeField, NotNull] private TMP_Text m_amountText;
        [SerializeField, NotNull] private TMP_Text m_priceText;

        [Header("Buttons")]
        [SerializeField, NotNull] private Button m_buyButton;

        protected override void Awake()
        {
            base.Awake();
            // Model is read when the click lambda runs, so the click goes to whichever model is
            // set at that time.
            m_buyButton.Click(() => model.Buy);
        }

        protected override void Render()
        {
            base.Render();
            m_amountText.text = model.amount;
            m_priceText.text = model.price;
        }

        public override Vector2 CalcSize(IStorePurchaseModel model)
        {
            return rectTransform.rect.size;
        }
    }
}
