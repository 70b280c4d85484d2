/*
 * Holds the easing curves as functions from the elapsed part of a tween (0..1) to the part of the
 * change applied; Get turns an EasingType into a TweenEase through TweenEase's implicit conversion
 * from Func<float, float>.
 */
using System;

namespace DraneTro.Tweens
{
    public static class Easings
    {
        private const float Overshoot = 1.70158f;

        public static readonly Func<float, float> Linear = t => t;
        /// <summary>
        /// Starts fast and slows to zero speed at the end: t = 0.5 gives 0.75, and t = 1 gives 1.
        /// </summary>
        public static readonly Func<float, float> QuadEaseOut = t => t * (2 - t);

        /// <summary>
        /// Overshoots past the end and settles back onto it.
        /// </summary>
        public static readonly Func<float, float> BackEaseOut = t =>
        {
            // Shifting t to the range -1..0 makes t = 0 give 0 and t = 1 give 1.
            t -= 1;
            return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
        };

        public static TweenEase Get(EasingType type)
        {
            switch (type)
            {
                case EasingType.QuadEaseOut: return QuadEaseOut;
                case EasingType.BackEaseOut: return BackEaseOut;
                // Any other value, Linear included, falls back to the straight line.
                default: return Linear;
            }
        }
    }
}
