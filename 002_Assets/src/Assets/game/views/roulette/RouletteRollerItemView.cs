/*
 * Draws one roulette cell and chooses what to show from the model's type string. It exposes a
 * vertical slot position and a height so the roller can stack and recycle cells.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Pools;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
    public sealed class RouletteRollerItemView : UIView<IRouletteRollerItemModel>
    {
        public float position
        {
            get => rectTransform.anchoredPosition.y;
            // Setting the position also zeroes x, so every cell lines up on the container's
            // vertical axis.
            set => rectTransform.anchoredPosition = Vector2.up * value;
        }

        public float height => rectTransform.sizeDelta.y;


        public TMP_Text m_amountText;
        public Image m_knifeImage;

        public GameObject m_goldRoot;
        public GameObject m_ticketRoot;
        public GameObject m_energyRoot;

        public GameObject m_commonItemRoot;
        public GameObject m_rareItemRoot;
        public GameObject m_epicItemRoot;

        protected override void Render()
        {
            base.Render();
            var type = model.type.value;

            // Knife, character and box count as items with an image and a rarity frame; gold,
            // ticket and energy are currencies with an amount text. Any other string hides the
            // image, the text and all currency roots, and leaves the rarity frames as they were.
            var isItem = type == "knife" || type == "character" || type == "box";
            var isGold = type == "gold";
            var isTicket = type == "ticket";
            var isEnergy = type == "energy";
            var isCurrency = isGold || isTicket || isEnergy;

            m_knifeImage.gameObject.SetActive(isItem);
            m_amountText.gameObject.SetActive(isCurrency);

            m_goldRoot.SetActive(isGold);
            m_ticketRoot.SetActive(isTicket);
            m_energyRoot.SetActive(isEnergy);

            if (isItem)
            {
                var rarity = model.itemRarity.value;
                // One frame shows for common, rare or epic; any other rarity hides all three.
                m_commonItemRoot.SetActive(rarity == "common");
                m_rareItemRoot.SetActive(rarity == "rare");
                m_epicItemRoot.SetActive(rarity == "epic");

                m_knifeImage.sprite = model.itemSprite.value;
            }
            else if (isCurrency)
            {
                m_commonItemRoot.SetActive(false);
                m_rareItemRoot.SetActive(false);
                m_epicItemRoot.SetActive(false);
                m_amountText.text = model.amount.value;
            }
        }
    }
}
