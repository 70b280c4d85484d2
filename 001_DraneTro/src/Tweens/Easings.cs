using System;

namespace DraneTro.Tweens
{
    public static class Easings
    {
        private const float Overshoot = 1.70158f;

        public static readonly Func<float, float> Linear = t => t;
        public static readonly Func<float, float> QuadEaseIn = t => t * t;
        public static readonly Func<float, float> QuadEaseOut = t => t * (2 - t);
        public static readonly Func<float, float> QuadEaseInOut = t => t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
        public static readonly Func<float, float> BackEaseIn = t => t * t * ((Overshoot + 1) * t - Overshoot);

        /// <summary>
        /// Overshoots past the end and settles back onto it.
        /// </summary>
        public static readonly Func<float, float> BackEaseOut = t =>
        {
            t -= 1;
            return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
        };

        public static TweenEase Get(EasingType type)
        {
            switch (type)
            {
                case EasingType.QuadEaseIn: return QuadEaseIn;
                case EasingType.QuadEaseOut: return QuadEaseOut;
                case EasingType.QuadEaseInOut: return QuadEaseInOut;
                case EasingType.BackEaseIn: return BackEaseIn;
                case EasingType.BackEaseOut: return BackEaseOut;
                default: return Linear;
            }
        }
    }
}
