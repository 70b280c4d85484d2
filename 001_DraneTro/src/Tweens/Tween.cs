using System;
using UnityEngine;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Factories of tweens; a tween does nothing until started on a game object.
    /// </summary>
    public static class Tween
    {
        /// <summary>
        /// Ends on its first frame.
        /// </summary>
        public static TweenBase idle()
        {
            return new TweenDelay(0, null);
        }

        public static TweenBase delay(float duration, Action onComplete = null)
        {
            return new TweenDelay(duration, onComplete);
        }

        /// <summary>
        /// Runs the action and ends, on its first frame.
        /// </summary>
        public static TweenBase invoke(Action action)
        {
            return new TweenDelay(0, action);
        }

        public static TweenSequence sequence(params TweenBase[] tweens)
        {
            return new TweenSequence(tweens);
        }

        public static TweenBase parallel(params TweenBase[] tweens)
        {
            return new TweenParallel(tweens);
        }

        public static TweenEasing fromTo(float from, float to, float duration, TweenEase ease, Action<float> set)
        {
            return new TweenEasing(from, to, duration, ease, set);
        }

        public static TweenBase moveRectFromTo(RectTransform rectTransform, Vector2 from, Vector2 to, float duration, TweenEase ease)
        {
            return new TweenEasing(0, 1, duration, ease, t => rectTransform.anchoredPosition = from + (to - from) * t);
        }

        public static TweenBase scaleFromTo(Transform transform, Vector3 from, Vector3 to, float duration, TweenEase ease = null)
        {
            return new TweenEasing(0, 1, duration, ease, t => transform.localScale = from + (to - from) * t);
        }
    }
}
