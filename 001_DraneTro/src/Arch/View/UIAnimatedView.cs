using DraneTro.Async;
using DraneTro.Tweens;
using UnityEngine;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// View that fades in on Show and fades out on Hide through a CanvasGroup on its object; a new
    /// Show or Hide replaces the running one.
    /// </summary>
    public abstract class UIAnimatedView<TModel> : UIView<TModel>
    {
        private const float DURATION = 0.2f;

        private TweenBase m_tween;

        /// <summary>
        /// A hidden view starts from transparent; one still fading out turns back from its current
        /// alpha. Completes when fully shown.
        /// </summary>
        public override Future Show()
        {
            var group = canvasGroup;
            if (!gameObject.activeSelf)
                group.alpha = 0;

            gameObject.SetActive(true);

            var tween = Tween.fromTo(group.alpha, 1, DURATION, Easings.QuadEaseOut, v => group.alpha = v);
            return gameObject.StartTweenAsFuture(tween, ref m_tween);
        }

        /// <summary>
        /// Completes when the fade ends and the object is deactivated; an inactive view completes
        /// at once.
        /// </summary>
        public override Future Hide()
        {
            if (!gameObject.activeSelf)
            {
                if (m_tween != null)
                    m_tween.Cancel();
                return Future.Value();
            }

            var group = canvasGroup;
            var tween = Tween.sequence(
                Tween.fromTo(group.alpha, 0, DURATION, Easings.QuadEaseOut, v => group.alpha = v),
                Tween.invoke(() => gameObject.SetActive(false)));
            return gameObject.StartTweenAsFuture(tween, ref m_tween);
        }

        private CanvasGroup canvasGroup
        {
            get
            {
                var group = GetComponent<CanvasGroup>();
                return group != null ? group : gameObject.AddComponent<CanvasGroup>();
            }
        }
    }
}
