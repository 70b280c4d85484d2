/*
 * Opponent search screen that shows the seconds elapsed since its model was set. DidModelSet
 * zeroes a counter and starts a one-second periodic timer that increments it. WillModelReset
 * disposes that timer, and Render prints the counter. The cancel button forwards to the model's
 * onCancel.
 */
using DraneTro;
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.pvpSearchOpponent
{
    public class PvpSearchOpponentView : UIAnimatedView<IPvpSearchOpponent>
    {
        [UnityEngine.Header("Texts")]
        [UnityEngine.SerializeField, NotNull]
        private TMPro.TMP_Text m_timerText;

        [UnityEngine.Header("Buttons")]
        [UnityEngine.SerializeField, NotNull]
        private UnityEngine.UI.Button m_cancelButton;

        /// <summary>
        /// The counter is owned by the view, not the model, and is restarted at zero for each newly
        /// set model.
        /// </summary>
        private IMutableAtom<int> m_seconds = Atom.Value(0);
        private DraneTro.Async.Timer m_timer;

        protected override void Awake()
        {
            m_cancelButton.Click(() => model.onCancel);
        }

        protected override void DidModelSet()
        {
            base.DidModelSet();

            // The counter is reset before the timer starts, so a reused view always counts from 0.
            m_seconds.value = 0;
            m_timer = DraneTro.Async.Timer.RunPeriodic(1f, () => m_seconds.value++);
        }

        protected override void WillModelReset()
        {
            base.WillModelReset();

            // Disposing stops the count for the outgoing model; the next DidModelSet starts a
            // fresh timer.
            m_timer.Dispose();
        }

        protected override void Render()
        {
            base.Render();

            m_timerText.text = m_seconds.value.ToString();
        }
    }
}
