/*
 * Keyed store item for a timed bonus. While the bonus is not ready, it shows the locked root and
 * the remaining time. Once it is ready, it shows the unlocked root with an empty time text. Every
 * button in m_openButtons calls the model's Open.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
    public class StoreBonusItemView : KeyedUIView<IStoreBonusModel>
    {
        [Header("Texts")]
        [SerializeField, NotNull] private TMP_Text m_timeText;

        [Header("Buttons")]
        [SerializeField, NotNull] private Button[] m_openButtons;

        [Header("Roots")]
        [SerializeField, NotNull] private GameObject m_lockedRoot;
        [SerializeField, NotNull] private GameObject m_unlockedRoot;

        protected override void Awake()
        {
            base.Awake();
            m_openButtons.Click(() => model.Open);
        }

        protected override void Render()
        {
            base.Render();

            bool isReady = model.isReady;
            // Render sets the two roots opposite each other, so exactly one is active.
            m_timeText.text = isReady ? String.Empty : model.time;

            m_lockedRoot.SetActive(!isReady);
            m_unlockedRoot.SetActive(isReady);
        }

        public override Vector2 CalcSize(IStoreBonusModel model)
        {
            // Size is taken from the item's own rect, not from the model.
            return rectTransform.rect.size;
        }
    }
}
