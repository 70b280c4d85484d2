/*
 * Waits for a duration and then runs an optional action. Tween.idle, delay and invoke all build
 * this class; with a zero duration, it ends on its first update.
 */
using System;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Waits for its duration, then runs its action (if any).
    /// </summary>
    public class TweenDelay : TweenBase
    {
        private readonly float m_duration;
        private readonly Action m_action;
        private float m_time;

        public TweenDelay(float duration, Action action)
        {
            m_duration = duration;
            m_action = action;
        }

        protected override void OnStart()
        {
            m_time = 0;
        }

        protected override bool OnUpdate(ref float deltaTime)
        {
            // Time accumulates across frames and is reset by OnStart, so a restarted delay waits
            // its full length again.
            m_time += deltaTime;
            if (m_time < m_duration)
            {
                deltaTime = 0;
                return false;
            }

            // The time past the duration is handed back. With a duration of 1 and 0.7 already
            // elapsed, a 0.5 frame gives 1.2, which leaves 0.2 for the next tween in a sequence.
            deltaTime = m_time - m_duration;
            if (m_action != null) m_action();
            return true;
        }

        protected override void OnComplete()
        {
            // Completing skips the wait but still runs the action, so it runs once per run whether
            // the delay runs out or is completed.
            if (m_action != null) m_action();
        }
    }
}
