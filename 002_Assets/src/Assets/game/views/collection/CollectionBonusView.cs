using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Class for the view with an open reward.
    /// </summary>
    public sealed class CollectionBonusView : KeyedUIView<ICollectionBonusViewModel>
    {
        /// <summary>
        /// Open reward button.
        /// </summary>
        public Button m_grabButton;

        /// <summary>
        /// Button for information about the award.
        /// </summary>
        public Button m_infoButton;

        /// <summary>
        /// Award window group.
        /// </summary>
        public GameObject m_grabGroup;

        /// <summary>
        /// Award Window Lock Group.
        /// </summary>
        public GameObject m_lockedGroup;

        /// <summary>
        /// Binding of the functions called by the buttons of this view.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Both lambdas read the model at click time, so a model assigned after Awake is used.
            m_grabButton.Click(() => model.OnGrabClick);
            m_infoButton.Click(() => model.OnInfoClick);
        }

        /// <summary>
        /// Render UI Elements.
        /// </summary>
        protected override void Render()
        {
            base.Render();
            var revealed = model.revealed.value;

            // Exactly one of the grab and locked groups is shown at a time.
            m_grabGroup.SetActive(revealed);
            m_lockedGroup.SetActive(!revealed);

            m_grabButton.interactable = model.revealed.value;
        }
    }
}
