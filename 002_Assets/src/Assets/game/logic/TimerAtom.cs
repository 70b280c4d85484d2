/*
 * A reactive int atom that counts up by one each interval while it is active.
 */
using DraneTro.Async;
using DraneTro.Security;
using UnityEngine;

namespace Assets.game.logic
{
    partial class TimerAtom : PropAtom<int>
    {
        private class TimeContainer
        {
            public int time;
        }

        private float m_intervalSeconds;
        private Timer m_timer;

        public TimerAtom(float intervalSeconds) : this(intervalSeconds, new TimeContainer())
        {
        }

        protected override void OnActive()
        {
            // Each activation starts a new periodic timer and OnInactive disposes it, so counting
            // pauses while the atom is inactive and resumes from the current value.
            m_timer = Timer.RunPeriodic(m_intervalSeconds, () => { value++; });
        }

        protected override void OnInactive()
        {
            m_timer.Dispose();
        }
    }
}
