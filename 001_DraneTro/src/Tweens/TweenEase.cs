using System;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Shape of a tween: maps the elapsed part of the duration (0..1) to the part of the change
    /// applied.
    /// </summary>
    public class TweenEase
    {
        private readonly Func<float, float> m_func;

        public TweenEase(Func<float, float> func)
        {
            m_func = func;
        }

        public float Evaluate(float t)
        {
            return m_func(t);
        }

        public static implicit operator TweenEase(Func<float, float> func)
        {
            return new TweenEase(func);
        }
    }
}
