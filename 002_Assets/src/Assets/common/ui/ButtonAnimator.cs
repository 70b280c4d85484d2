/*
 * Shrinks a UI element while the pointer is held on it and springs it back on release. Each
 * handler replaces the single tween field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DraneTro.Tweens;

namespace Assets.common.ui
{
    public sealed class ButtonAnimator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// These settings are static, so every ButtonAnimator instance shares the same press and
        /// release timing and curves.
        /// </summary>
        static float m_pressDuration = 0.08f;
        static float m_releaseDuration = 0.15f;
        static Vector3 m_pressedScale = Vector3.one * 0.9f;
        static TweenEase m_pressEase = new TweenEase(Easings.Linear);
        static TweenEase m_releaseEase = new TweenEase(Easings.BackEaseOut);

        Vector3 m_initialScale;
        TweenBase m_tween = Tween.idle();

        public void OnPointerDown(PointerEventData eventData)
        {
            // The running tween is completed before the scale is read, so a quick re-press does
            // not record a half-shrunk size as the rest scale.
            m_tween.Complete();
            m_initialScale = transform.localScale;
            m_tween = Tween.scaleFromTo(transform, transform.localScale, Vector3.Scale(m_initialScale, m_pressedScale), m_pressDuration, m_pressEase);
            gameObject.StartTween(m_tween);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            m_tween.Cancel();
            // Release scales back from wherever the press stopped to the scale recorded on press.
            // For example, released mid-press it goes from 0.95 to 1.0.
            m_tween = Tween.scaleFromTo(transform, transform.localScale, m_initialScale, m_releaseDuration, m_releaseEase);
            gameObject.StartTween(m_tween, TweenStartMode.CANCEL);
        }
    }
}
