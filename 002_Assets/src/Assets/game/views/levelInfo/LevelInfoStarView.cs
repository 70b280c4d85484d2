using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;
using TMPro;

namespace Assets.game.views.levelInfo
{
    /// <summary>
    /// Star shape view in levelInfo scene.
    /// </summary>
    public sealed class LevelInfoStarView : UIView<ILevelInfoStar>
    {
        /// <summary>
        /// List to display stars.
        /// </summary>
        public ImageSet[] m_stars;

        /// <summary>
        /// Part of the view that displays information about the rewards for collecting a star.
        /// </summary>
        public GameObject m_lockedRoot;

        /// <summary>
        /// Part of the view that displays information about opening a star view.
        /// </summary>
        public GameObject m_unlockedRoot;

        /// <summary>
        /// Text for displaying information about the rewards for collecting stars.
        /// </summary>
        public TMP_Text m_rewardText;

        /// <summary>
        /// Render the UI elements of the view.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            var star = model.star.value;
            // Star i is lit when the count is above i, so 2 lights the first two; counts over the
            // array length light all.
            for (int i = 0; i < m_stars.Length; i++) m_stars[i].SetImage(star > i ? "normal" : "disabled");

            var unlocked = model.unlocked.value;
            // Exactly one of the unlocked and locked roots is shown.
            m_unlockedRoot.SetActive(unlocked);
            m_lockedRoot.SetActive(!unlocked);

            // The reward text shows only while locked and is cleared once unlocked.
            m_rewardText.text = unlocked ? string.Empty : model.reward.value;
        }
    }
}
