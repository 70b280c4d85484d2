using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;
using DraneTro;

namespace Assets.game.views.collection
{
    /// <summary>
    /// The main view class of the collection in the main menu scene.
    /// </summary>
    public class CollectionView : UIView<ICollection>
    {
        /// <summary>
        /// Button to show knives.
        /// </summary>
        [Header("Header")]
        public Button m_knivesButton;

        /// <summary>
        /// Button to show characters.
        /// </summary>
        public Button m_charactersButton;

        /// <summary>
        /// Button to show boxes.
        /// </summary>
        public Button m_boxesButton;

        /// <summary>
        /// Knife view.
        /// </summary>
        [Header("Sub views")]
        public CollectionHorizontalItemsView m_knivesView;

        /// <summary>
        /// Characters view.
        /// </summary>
        public CollectionHorizontalItemsView m_charactersView;

        /// <summary>
        /// Boxes View.
        /// </summary>
        public CollectionHorizontalItemsView m_boxesView;

        /// <summary>
        /// Binding of buttons in the view to track when clicked.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Each button writes the page index: 0 knives, 1 characters, 2 boxes.
            m_knivesButton.onClick.AddListener(() => model.page = 0);
            m_charactersButton.onClick.AddListener(() => model.page = 1);
            m_boxesButton.onClick.AddListener(() => model.page = 2);
        }

        /// <summary>
        /// The logic of rendering the UI elements of the view.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            // Any page other than 0 to 2 leaves all three buttons enabled and all three lists
            // empty.
            var knivesPageSelected = model.page == 0;
            var charactersSelected = model.page == 1;
            var boxesSelected = model.page == 2;

            // The button for the open page is disabled so it cannot be chosen again.
            m_knivesButton.interactable = !knivesPageSelected;
            m_charactersButton.interactable = !charactersSelected;
            m_boxesButton.interactable = !boxesSelected;

            // Sub-lists assigned in this scope render as a first render, so their items play entry
            // animations.
            using (ViewContext.FirstRenderScope())
            {
                // Hidden pages get a null model, so only the open page's list is populated.
                m_knivesView.model = knivesPageSelected ? model.knives : null;
                m_charactersView.model = charactersSelected ? model.characters : null;
                m_boxesView.model = boxesSelected ? model.boxes : null;
            }
        }
    }
}
