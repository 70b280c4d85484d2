/*
 * Shows a chest title from the model and forwards unlock button clicks to the model's
 * OnUnlockClick; unlockPoint gives callers the button's world position.
 */
using DraneTro.Async;
using DraneTro.Arch.View;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Assets.game.views.game
{
    public sealed class GameChestView : UIAnimatedView<IGameChestViewModel>, IGameChestView
    {
        public TMP_Text m_titleText;
        public Button m_unlockButton;

        public Vector3 unlockPoint
        {
            // World-space position, read fresh on each access.
            get { return m_unlockButton.transform.position; }
        }

        protected override void Awake()
        {
            base.Awake();

            m_unlockButton.Click(() => model.OnUnlockClick);
        }

        protected override void Render()
        {
            base.Render();

            m_titleText.text = model.title.value;
        }
    }
}
