using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;
using TMPro;

namespace Assets.game.views.collection
{
    /// <summary>
    /// The currency view class of the collection.
    /// </summary>
    public sealed class CollectionCurrencyView : KeyedUIView<ICollectionCurrencyViewModel>
    {
        /// <summary>
        /// Amount of the currency value.
        /// </summary>
        [Header("Texts")]
        public TMP_Text m_amount;

        /// <summary>
        /// Gold image.
        /// </summary>
        public GameObject m_gold;

        /// <summary>
        /// Ticket image.
        /// </summary>
        public GameObject m_ticket;

        /// <summary>
        /// Transition button to the SalesScene.
        /// </summary>
        public Button m_button;

        /// <summary>
        /// Render UI elements.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            // The amount is shown as a plain integer with no formatting.
            m_amount.text = model.amount.value.ToString();

            // Only the exact strings "gold" and "ticket" show an icon; any other type shows
            // neither.
            m_gold.SetActive(model.type.value == "gold");
            m_ticket.SetActive(model.type.value == "ticket");
        }
    }
}
