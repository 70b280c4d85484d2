using System;
using DraneTro.Unity;
using UnityEngine;

namespace DraneTro.Async {
    /// <summary>
    /// Runs an action on the frame clock: each Engine.update checks Time.time. A timer created
    /// while Engine.update is being emitted is first checked on the next frame. Dispose cancels
    /// it; an action that throws is logged and does not stop other update listeners.
    /// </summary>
    public class Timer : IDisposable {

        /// <summary>
        /// Runs the action once, on the first update at least the given seconds after now.
        /// </summary>
        public static Timer Delayed(float seconds, Action action) {
            return new Timer(seconds, 0f, false, action);
        }

        /// <summary>
        /// Runs the action once, on the next Engine.update.
        /// </summary>
        public static Timer Run(Action action) {
            return new Timer(0f, 0f, false, action);
        }

        /// <summary>
        /// Runs the action every given seconds (the first time one period from now) until
        /// disposed; a period of 0 runs it every frame.
        /// </summary>
        public static Timer RunPeriodic(float seconds, Action action) {
            return new Timer(seconds, seconds, true, action);
        }

        private Timer(float delay, float period, bool repeat, Action action) {
            m_action = action;
            m_period = period;
            m_repeat = repeat;
            m_fireAt = Time.time + delay;
            m_handler = OnUpdate;
            Engine.update.Connect(m_handler);
        }

        public void Dispose() {
            if(m_disposed) {
                return;
            }

            m_disposed = true;
            Engine.update.Disconnect(m_handler);
        }

        private void OnUpdate(object[] args) {
            // The signal runs a copy of its handlers, so a timer disposed earlier in this frame
            // may still be called once.
            if(m_disposed || Time.time < m_fireAt) {
                return;
            }

            if(m_repeat) {
                m_fireAt += m_period;
            } else {
                Dispose();
            }

            try {
                m_action();
            } catch(Exception e) {
                Debug.LogException(e);
            }
        }

        private readonly Action m_action;
        private readonly float m_period;
        private readonly bool m_repeat;
        private readonly Action<object[]> m_handler;
        private float m_fireAt;
        private bool m_disposed;
    }
}
