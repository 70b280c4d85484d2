using System;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Moves a value from one number to another over a duration along an ease, passing each step
    /// to a setter; the value starts at from when the tween starts.
    /// </summary>
    public class TweenEasing : TweenBase
    {
        private readonly float m_from;
        private readonly float m_to;
        private readonly float m_duration;
        private readonly TweenEase m_ease;
        private readonly Action<float> m_set;
        private float m_time;

        /// <param name="ease">Null means linear.</param>
        public TweenEasing(float from, float to, float duration, TweenEase ease, Action<float> set)
        {
            m_from = from;
            m_to = to;
            m_duration = duration;
            m_ease = ease;
            m_set = set;
        }

        protected override void OnStart()
        {
            m_time = 0;
            m_set(m_from);
        }

        protected override bool OnUpdate(ref float deltaTime)
        {
            m_time += deltaTime;
            if (m_time < m_duration)
            {
                deltaTime = 0;
                var t = m_time / m_duration;
                m_set(m_from + (m_to - m_from) * (m_ease != null ? m_ease.Evaluate(t) : t));
                return false;
            }

            deltaTime = m_time - m_duration;
            m_set(m_to);
            return true;
        }

        protected override void OnComplete()
        {
            m_set(m_to);
        }
    }
}
