using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Class that responds for drawing levels in the collection.
    /// </summary>
    public sealed class CollectionLevelView : KeyedUIView<ICollectionLevelViewModel>
    {
        /// <summary>
        /// Background image set of the item.
        /// </summary>
        [NotNull]
        public ImageSet m_bgImageSet;

        /// <summary>
        /// Preview image of the item.
        /// </summary>
        [NotNull]
        public Image m_previewImage;

        /// <summary>
        /// Text shown when the item is revealed.
        /// </summary>
        public TMP_Text m_revealed;

        /// <summary>
        /// Button which select the level.
        /// </summary>
        [Header("Buttons")]
        public Button m_selectButton;

        /// <summary>
        /// Label showing the opening of the level.
        /// </summary>
        public GameObject m_newLabel;

        /// <summary>
        /// Lock the level.
        /// </summary>
        public GameObject m_lockRoot;

        /// <summary>
        /// Level lock help text.
        /// </summary>
        public TMP_Text m_requirementText;

        /// <summary>
        /// Binding button for clicking on the level.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // The select button is optional; without it no click is bound.
            if (m_selectButton) m_selectButton.Click(() => model.OnSelectClick);
        }

        /// <summary>
        /// Method that draws all view elements.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            m_previewImage.sprite  = model.preview.value;

            var imageSetKey = "common";
            // An item counts as locked only when it is neither revealed nor active.
            var locked      = !model.revealed.value && !model.active.value;

            // Locked items use the "_g" variant, so "common" becomes "common_g".
            if (locked) imageSetKey += "_g";
            if (m_lockRoot) m_lockRoot.SetActive(locked);
            if (m_bgImageSet) m_bgImageSet.SetImage(imageSetKey);
            if (m_newLabel) m_newLabel.SetActive(model.isNew.value);

            var revealed = model.revealed.value;
            var active = model.active.value;

            // The select button shows only for revealed items that are not active.
            if (m_selectButton) m_selectButton.gameObject.SetActive(revealed && !active);
            // The revealed text shows for active revealed items, or for any revealed item when
            // there is no select button.
            if (m_revealed) m_revealed.gameObject.SetActive(revealed && (active || !m_selectButton));
            // Requirement text is cleared once revealed and otherwise comes from the model.
            if (m_requirementText) m_requirementText.text = revealed ? string.Empty : model.requirement.value;
        }
    }
}
