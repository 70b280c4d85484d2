/*
 * Renders one PvP mode tile. It shows either the locked root or the unlocked root, never both, and
 * writes the lock text. Every button in m_buttons is wired to the model's onTap.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.pvpChooseMode
{
    public class PvpChooseModeItemView : UIView<PvpChooseModeItem>
    {

        [SerializeField, NotNull]
        private GameObject m_lockedRoot;
        
        [SerializeField, NotNull]
        private GameObject m_unlockedRoot;

        [Header("Texts")]
        [SerializeField, NotNull]
        private TMPro.TMP_Text m_lockText;
        
        [Header("Buttons")]
        [SerializeField, NotNull]
        private Button[] m_buttons;

        /// <summary>
        /// Awake also runs the base Awake before wiring the buttons.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            
            m_buttons.Click(() => model.onTap);
        }

        protected override void Render()
        {
            base.Render();

            // The two roots receive opposite values, so exactly one of them is active for any
            // unlocked value.
            m_unlockedRoot.SetActive(model.unlocked);
            m_lockedRoot.SetActive(!model.unlocked);

            m_lockText.text = model.lockText;
        }
    }
}
