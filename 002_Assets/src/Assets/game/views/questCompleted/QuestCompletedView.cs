/*
 * Shows a completed quest's title from its model and gives callers the world position of
 * m_goldRoot through goldRootPosition.
 */
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;

namespace Assets.game.views.questCompleted
{
    public class QuestCompletedView : UIAnimatedView<QuestCompletedViewModel>
    {
        [NotNull]
        public TMP_Text m_questTitle;

        [NotNull]
        public Transform m_goldRoot;

        public Vector3 goldRootPosition
        {
            get { return m_goldRoot.position; }
        }

        protected override void Render()
        {
            base.Render();
            m_questTitle.text = model.questTitle.value;
        }
    }
}
