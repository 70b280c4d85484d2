using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;
using DraneTro;
using TMPro;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Knife view of the collection View Model.
    /// </summary>
    public sealed class CollectionKnifeView : KeyedUIView<ICollectionKnifeViewModel>
    {
        /// <summary>
        /// Image of the knife.
        /// </summary>
        [Header("Images")]
        public Image m_image;

        /// <summary>
        /// The background of the knife.
        /// </summary>
        public ImageSet m_bgImageSet;

        /// <summary>
        /// The button of the knife.
        /// </summary>
        [Header("Buttons")]
        public Button m_button;

        /// <summary>
        /// Price text.
        /// </summary>
        [Header("Texts")]
        public TMP_Text m_price;

        /// <summary>
        /// Text for advertising prices.
        /// </summary>
        public TMP_Text m_adsPrice;

        /// <summary>
        /// Level Lock Help Text.
        /// </summary>
        public TMP_Text m_requirementText;

        /// <summary>
        /// Root shown when the knife is active.
        /// </summary>
        [Header("Roots")]
        public GameObject m_activeRoot;

        /// <summary>
        /// Open game object.
        /// </summary>
        public GameObject m_revealedRoot;

        /// <summary>
        /// Purchase game object.
        /// </summary>
        public GameObject m_buyRoot;

        /// <summary>
        /// Advertising game object.
        /// </summary>
        public GameObject m_adsBuyRoot;

        /// <summary>
        /// The game object with the level requirements.
        /// </summary>
        public GameObject m_requirementRoot;

        /// <summary>
        /// Locked game object.
        /// </summary>
        public GameObject m_lockRoot;

        /// <summary>
        /// Size UI view.
        /// </summary>
        public Vector2 size { get { return rectTransform.sizeDelta; } }

        /// <summary>
        /// Binds the tap action to the button.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // The tap action is read from the model at click time, after any model swap.
            m_button.Click(() => model.onTap);
        }

        /// <summary>
        /// Method that draws all view elements.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            m_image.sprite   = model.sprite.value;
            var rarity      = model.rarity.value;
            var state       = model.state.value;

            switch (state)
            {
                // The three locked states fall through to one branch that appends "_g" to the
                // rarity key.
                case KnifeState.LockedBuy:
                case KnifeState.LockedAdsBuy:
                case KnifeState.LockedRequirement:
                    // For a rarity of "rare" the background key becomes "rare_g".
                    rarity += "_g";
                    break;
            }

            m_lockRoot.SetActive(state == KnifeState.LockedBuy || state == KnifeState.LockedAdsBuy || state == KnifeState.LockedRequirement);

            if (m_bgImageSet) m_bgImageSet.SetImage(rarity);

            // The same price atom feeds either the gold price text or the ads text, depending on
            // which buy state applies.
            m_price.text    = state == KnifeState.LockedBuy ? model.price.value : string.Empty;
            m_adsPrice.text = state == KnifeState.LockedAdsBuy ? model.price.value : string.Empty;

            // Active and locked by requirement knives cannot be tapped; revealed and both buy
            // states can.
            m_button.interactable = state == KnifeState.Revealed || state == KnifeState.LockedBuy || state == KnifeState.LockedAdsBuy;

            // The roots are optional and set only when assigned; at most one state root is shown.
            if (m_activeRoot)       m_activeRoot.SetActive(state == KnifeState.Active);
            if (m_revealedRoot)     m_revealedRoot.SetActive(state == KnifeState.Revealed);
            if (m_buyRoot)          m_buyRoot.SetActive(state == KnifeState.LockedBuy);
            if (m_adsBuyRoot)       m_adsBuyRoot.SetActive(state == KnifeState.LockedAdsBuy);
            if (m_requirementRoot)  m_requirementRoot.SetActive(state == KnifeState.LockedRequirement);

            // Requirement text appears only in the requirement state and is cleared otherwise.
            if (m_requirementText) m_requirementText.text = state == KnifeState.LockedRequirement ? model.requirement.value : string.Empty;
        }
    }
}
