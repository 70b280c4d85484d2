/*
 * Plays a three-phase animation on a CanvasGroup: fade, move and scale in, then hold, then fade,
 * move and scale out, with events fired before and after. Awake records the group's resting
 * anchored position and scale and builds the sequence once. Play cancels that same sequence and
 * restarts it. Positions are offsets added to the resting position, and scales are multiplied
 * component-wise with the resting scale.
 */
using UnityEngine;
using UnityEngine.UI;
using DraneTro.Tweens;
using UnityEngine.Events;


namespace Assets.common.ui
{
    public class PerfectAnimator : MonoBehaviour
    {
        /// <summary>
        /// The curves for the in and out phases are looked up through Easings.Get when the sequence
        /// is built.
        /// </summary>
        public EasingType m_inEasing = EasingType.Linear;
        public EasingType m_outEasing = EasingType.Linear;
        
        [Header("Duration")]
        public float m_inDuration = 1;
        /// <summary>
        /// The hold time between the end of the in phase and the start of the out phase.
        /// </summary>
        public float m_duration = 1;
        public float m_outDuration = 1;
        [Header("Alpha")]
        public float m_startAlpha = 0;
        public float m_middleAlpha = 1;
        public float m_endAlpha = 0;
        [Header("Scale")]
        public Vector3 m_startScale = Vector3.one;
        public Vector3 m_middleScale = Vector3.one;
        public Vector3 m_endScale = Vector3.one;
        [Header("Position (offset)")]
        public Vector2 m_startPosition = Vector2.zero;
        public Vector2 m_middlePosition = Vector2.zero;
        public Vector2 m_endPosition = Vector2.zero;

        public CanvasGroup m_group;

        public UnityEvent m_onStarted;
        public UnityEvent m_onCompleted;

        TweenSequence m_tween;
        Vector2 m_initialPosition;
        Vector3 m_initialScale;


        void Awake()
        {
            if (m_group == null) return;
            var rectTransform = (RectTransform)m_group.transform;
            // The resting pose must be recorded before InitializeTween runs, because the tween
            // targets are computed from these fields.
            m_initialPosition = rectTransform.anchoredPosition;
            m_initialScale = rectTransform.localScale;

            InitializeTween();
        }
        void InitializeTween()
        {
            var rectTransform = (RectTransform)m_group.transform;
            // Built only once, so later inspector changes to durations, alphas, offsets or easings
            // have no effect unless this is called again.
            m_tween = Tween.sequence
            (
                Tween.invoke(() => m_onStarted.Invoke()),
                Tween.parallel
                (
                    Tween.fromTo(m_startAlpha, m_middleAlpha, m_inDuration, Easings.Get(m_inEasing), SetAlpha),
                    Tween.moveRectFromTo(rectTransform, m_initialPosition + m_startPosition, m_initialPosition + m_middlePosition, m_inDuration, Easings.Get(m_inEasing)),
                    Tween.scaleFromTo(rectTransform, Vector3.Scale(m_initialScale, m_startScale), Vector3.Scale(m_initialScale, m_middleScale), m_inDuration, Easings.Get(m_inEasing))
                ),
                Tween.delay(m_duration),
                Tween.parallel
                (
                    Tween.fromTo(m_middleAlpha, m_endAlpha, m_outDuration, Easings.Get(m_outEasing), SetAlpha),
                    Tween.moveRectFromTo(rectTransform, m_initialPosition + m_middlePosition, m_initialPosition + m_endPosition, m_outDuration, Easings.Get(m_outEasing)),
                    Tween.scaleFromTo(rectTransform, Vector3.Scale(m_initialScale, m_middleScale), Vector3.Scale(m_initialScale, m_endScale), m_outDuration, Easings.Get(m_outEasing))
                ),
                Tween.invoke(() => m_onCompleted.Invoke())
            );
        }

        [ContextMenu("Play")]
        public void Play()
        {
            // Without a built sequence (no group, or before Awake) there is nothing to play.
            if (m_tween == null) return;
            m_tween.Cancel();
            gameObject.StartTween(m_tween, TweenStartMode.CANCEL_AND_RESTART);
        }

        private void SetAlpha(float alpha)
        {
            m_group.alpha = alpha;
        }
    }
}
