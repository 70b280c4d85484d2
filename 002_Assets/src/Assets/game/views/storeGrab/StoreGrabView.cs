/*
 * Shows one store reward card, either an item image or a currency amount with its icon, plus a
 * grab button and an optional select button. StoreGrabModel holds the atoms that Render reads, and
 * its click methods forward to the optional grab and select actions.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.storeGrab
{
    public sealed class StoreGrabView : UIAnimatedView<IStoreGrabModel>
    {
        public bool m_grabOnSelect;
        /// <summary>
        /// Gives other code read-only access to the inspector flag.
        /// </summary>
        public bool grabOnSelect => m_grabOnSelect;
        public TMP_Text m_title;
        public Button m_grabButton;

        /// <summary>
        /// World position of the grab button, reduced to x and y.
        /// </summary>
        public Vector2 grabPoint => m_grabButton.transform.position;

        public CanvasGroup m_currencyGroup;
        public ImageSet m_currencyIcon;
        public TMP_Text m_amountText;

        public CanvasGroup m_knifeGroup;
        public Image m_knifeImage;

        [Header("Select")] 
        public GameObject m_selectRoot;
        public GameObject m_selectedRoot;
        public Button m_selectButton;

        protected override void Awake()
        {
            base.Awake();
            m_grabButton.Click(() => model.OnGrabClick);
            // Only the select button is checked, so cards without selection can leave it unset.
            if(m_selectButton)
                m_selectButton.Click(() => model.OnSelectClick);
        }

        protected override void Render()
        {
            base.Render();

            m_title.text = model.title.value;

            var itemIcon = model.itemIcon.value;

            // A non-null item sprite alone decides the card kind; the currency fields are not read
            // for item cards.
            var isKnife = itemIcon != null;
            var isCurrency = !isKnife;

            // Switched by alpha and blocksRaycasts rather than by deactivation, so both groups
            // stay active and the hidden one no longer blocks raycasts.
            m_currencyGroup.alpha = isCurrency ? 1.0f : 0.0f;
            m_currencyGroup.blocksRaycasts = isCurrency;

            m_knifeGroup.alpha = isKnife ? 1.0f : 0.0f;
            m_knifeGroup.blocksRaycasts = isKnife;
            
            if (isKnife)
            {
                m_knifeImage.sprite = itemIcon;
            }
            else
            {
                m_amountText.text = model.currencyAmount.value;
                m_currencyIcon.SetImage(model.currencyIcon.value);
            }
            
            var selectType = model.selectType.value;
            // CanSelect and Selected each show their own root; any other select type hides both.
            m_selectRoot.SetActive(selectType == SelectType.CanSelect);
            m_selectedRoot.SetActive(selectType == SelectType.Selected);
        }
    }

    public class StoreGrabModel : IStoreGrabModel
    {
        public IAtom<string> currencyAmount { get; private set; }

        public IAtom<string> currencyIcon { get; private set; }

        public IAtom<Sprite> itemIcon { get; private set; }

        public IAtom<string> title { get; private set; }
        public IAtom<SelectType> selectType { get; private set; }

        public Action onGrab { get; private set; }
        public Action onSelect { get; private set; }

        /// <summary>
        /// Both actions default to null, and the click methods pass them through TryInvoke.
        /// </summary>
        public StoreGrabModel(IAtom<string> currencyAmount, IAtom<string> currencyIcon, IAtom<Sprite> itemIcon,
            IAtom<string> title, IAtom<SelectType> selectType,
            Action onGrab = null, Action onSelect = null)
        {
            this.currencyAmount = currencyAmount;
            this.currencyIcon = currencyIcon;
            this.itemIcon = itemIcon;
            this.title = title;
            this.selectType = selectType;
            this.onGrab = onGrab;
            this.onSelect = onSelect;
        }

        public void OnGrabClick()
        {
            onGrab.TryInvoke();
        }

        public void OnSelectClick()
        {
            onSelect.TryInvoke();
        }
    }
}
