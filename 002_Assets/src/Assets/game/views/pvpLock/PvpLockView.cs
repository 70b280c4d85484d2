/*
 * Shows a PvP lock panel with a requirement text taken from an atom and a close button. PvpLock
 * holds that atom and a close action given to its constructor, and OnClose forwards the button
 * click to that action.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.pvpLock
{
    public class PvpLockView: UIAnimatedView<IPvpLock>
    {
        public TMP_Text m_requirementText;
        public Button m_closeButton;

        protected override void Awake()
        {
            base.Awake();
            
            m_closeButton.Click(() => model.OnClose);
        }

        protected override void Render()
        {
            base.Render();
            // Read again on every render, so the text follows the atom's current value.
            m_requirementText.text = model.requirement.value;
        }
    }
    
    public class PvpLock : IPvpLock
    {
        public IAtom<string> requirement { get; private set; }

        public System.Action onClose { get; set; }

        public PvpLock(IAtom<string> requirement, System.Action onClose)
        {
            this.requirement = requirement;
            this.onClose = onClose;
        }

        public void OnClose()
        {
            onClose.TryInvoke();
        }
    }
}
