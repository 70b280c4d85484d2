using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.chapters
{
    /// <summary>
    /// Locked chapter view in the map scene.
    /// </summary>
    public sealed class LM_LockedChapterView : KeyedUIView<ILMLockedChapter>
    {
        /// <summary>
        /// Chapter header.
        /// </summary>
        [Header("Header")]
        public LM_ChapterHeaderView m_headerView;

        /// <summary>
        /// Chapter requirements.
        /// </summary>
        [Header("Requirements")]
        public LM_ChapterLockView m_completeAllLevels;
        /// <summary>
        /// Shares the Requirements header with the field above in the inspector.
        /// </summary>
        public LM_ChapterLockView m_collectStars;

        /// <summary>
        /// Unlock button.
        /// </summary>
        [Header("Buttons")]
        public Button m_unlockButton;

        /// <summary>
        /// Connection click and button.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // The lambda reads the model when the button is clicked, so a model assigned later is
            // still used.
            m_unlockButton.Click(() => model.OnUnlockClick);
        }

        /// <summary>
        /// Render ui elements.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            // The button is enabled only while the model's canUnlock atom is true.
            m_unlockButton.interactable = model.canUnlock.value;
            m_headerView.model          = model.header;
            m_completeAllLevels.model   = model.completeLevels;
            m_collectStars.model        = model.collectStars;
        }
    }
}
