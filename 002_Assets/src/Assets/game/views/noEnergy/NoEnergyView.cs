/*
 * Out-of-energy popup showing the energy timer and count plus up to three purchase offers (ad,
 * gold, ticket), each with an optional price, reward and buy button. Awake wires the close and buy
 * buttons to the model's callbacks. Render copies the texts, and each offer's strings, into the
 * matching serialized widgets.
 */
using System;
using System.Timers;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.noEnergy
{
    public class NoEnergyView : UIAnimatedView<NoEnergy>
    {
        [Serializable]
        private class PurchaseButton
        {
            public TMP_Text price;
            public TMP_Text reward;
            public Button buyButton;
        }

        [Header("Texts")]
        [SerializeField, NotNull] private TMP_Text m_energyTime;
        [SerializeField, NotNull] private TMP_Text m_energyCount;

        [Header("Buttons")]
        [SerializeField, NotNull] private Button m_closeButton;
        [SerializeField] private PurchaseButton m_goldPurchase;
        [SerializeField] private PurchaseButton m_ticketPurchase;
        [SerializeField] private PurchaseButton m_adPurchase;

        protected override void Awake()
        {
            base.Awake();
            m_closeButton.Click(() => model.onClose);

            // Each buy button is optional; unassigned ones get no listener.
            if (m_adPurchase.buyButton)
                m_adPurchase.buyButton.Click(() => model.adPurchase.val.onBuy);

            if (m_goldPurchase.buyButton)
                m_goldPurchase.buyButton.Click(() => model.goldPurchase.val.onBuy);

            if (m_ticketPurchase.buyButton)
                m_ticketPurchase.buyButton.Click(() => model.ticketPurchase.val.onBuy);
        }

        protected override void Render()
        {
            base.Render();
            m_energyTime.text = model.energyTime;
            m_energyCount.text = model.energyCount;

            RenderPurchase(m_adPurchase, model.adPurchase);
            RenderPurchase(m_goldPurchase, model.goldPurchase);
            RenderPurchase(m_ticketPurchase, model.ticketPurchase);
        }

        /// <summary>
        /// The model parameter shadows the view's model field and refers to one offer; missing
        /// price or reward texts are skipped.
        /// </summary>
        private void RenderPurchase(PurchaseButton view, NoEnergyPurchase model)
        {
            if (view.price) view.price.text = model.price;
            if (view.reward) view.reward.text = model.reward;
        }
    }
}
