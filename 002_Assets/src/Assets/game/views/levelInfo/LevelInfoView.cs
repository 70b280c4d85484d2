using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;
using TMPro;

namespace Assets.game.views.levelInfo
{
    /// <summary>
    /// LevelInfo view class.
    /// </summary>
    public sealed class LevelInfoView : UIAnimatedView<ILevelInfo>
    {
        /// <summary>
        /// Text with information about the level number.
        /// </summary>
        public TMP_Text m_levelNumText;

        /// <summary>
        /// View of the stars.
        /// </summary>
        public LevelInfoStarView[] m_stars;

        /// <summary>
        /// Text with information about the reward obtained for collecting stars.
        /// </summary>
        public TMP_Text m_rewardText;

        /// <summary>
        /// Button to start the level from the info panel.
        /// </summary>
        public Button m_playButton;

        /// <summary>
        /// Method that is executed when the view is generated.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // The play action is read from the model at click time, so a model set after Awake is
            // used.
            m_playButton.Click(() => model.OnPlay);
        }

        /// <summary>
        /// Render the UI elements of the view.
        /// </summary>
        protected override void Render()
        {
            base.Render();
            for (int i = 0; i < m_stars.Length; i++)
            {
                // The model needs at least as many stars as there are star views, or indexing
                // fails.
                m_stars[i].model = model.stars[i];
            }

            // Both texts come straight from the model's atoms.
            m_levelNumText.text     = model.levelNum.value;
            m_rewardText.text       = model.reward.value;
        }
    }
}
