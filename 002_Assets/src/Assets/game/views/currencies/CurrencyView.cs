/*
 * Shows a currency amount from an ICurrencyModel, plays a short scale pop when the amount changes,
 * and emits particles from a given point. Render compares the model amount with the last shown
 * value, so the text and the animation update only when it changes. Simulate positions and fires
 * the particle system, and the two particle callbacks forward to model events once a model is
 * bound.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.game.views.currencies
{
    public sealed class CurrencyView : UIAnimatedView<ICurrencyModel>
    {
        public float m_animScale = 1.1f;
        public float m_animDuration = 0.2f;
        
        public TMP_Text m_amount;
        public TMP_Text m_message;
        public Button m_addButton;
        public ParticleSystem m_particles;
        /// <summary>
        /// Looked up once in Awake on the particle system's object and may be null, so Simulate
        /// calls it through a null check.
        /// </summary>
        private MoveParticlesToTarget _particlesController;

        private const string m_amountFormat = "{0}";

        private TweenBase m_amountTween;
        /// <summary>
        /// Null until the first Render, so the first render always writes the text and plays the
        /// pop.
        /// </summary>
        private int? m_prevAmount = null;

        protected override void Awake()
        {
            base.Awake();
            _particlesController = m_particles.gameObject.GetComponent<MoveParticlesToTarget>();

            if (m_addButton)
            {
                m_addButton.Click(() => model.OnAddClick);
            }
        }

        protected override void Render()
        {
            base.Render();
            
            if(m_message)
                m_message.text = model.message;
            
            var amount = model.amount;
            // Updates on the first render or when the value changes: 100 then 120 updates the
            // view, and 120 again does nothing.
            if (!m_prevAmount.HasValue || m_prevAmount.Value != amount)
            {
                m_prevAmount = amount;
                m_amount.text = string.Format(m_amountFormat, amount);

                // Finishes any running pop before starting a new one, so two scale tweens never
                // drive the same transform at once.
                m_amountTween?.Complete();
                // With the defaults the text jumps to 1.1 times its size and scales back to 1 over
                // 0.2 seconds.
                m_amountTween = Tween.scaleFromTo(m_amount.transform, Vector3.one * m_animScale, Vector3.one, m_animDuration);
                gameObject.StartTween(m_amountTween);
            }
        }

        public void Simulate(int count, Vector3 position, CurrencyPositionType type = CurrencyPositionType.Legacy)
        {
            var conPos = position;
            // ScreenPoint positions are mapped onto this view's rect plane using the main camera;
            // any other type is used unchanged as a world position.
            if (type == CurrencyPositionType.ScreenPoint)
                RectTransformUtility.ScreenPointToWorldPointInRectangle((RectTransform) transform, position,
                    Camera.main, out conPos);
            
            // Only x and y move; the particle system keeps its own depth.
            conPos.z = m_particles.transform.position.z;
            m_particles.transform.position = conPos;
            
            // An inactive particle object cannot emit by itself, so the request goes to the helper
            // component instead.
            if (m_particles.gameObject.activeInHierarchy)
            {
                m_particles.Emit(count);
            }
            else
            {
                _particlesController?.Emit(count);
            }
        }

        public void OnParticleDestroyed()
        {
            if (model != null)
                model.onParticleDestroyed.TryInvoke();
        }

        public void OnParticlesStop()
        {
            if (model != null)
                model.onParticlesStop.TryInvoke();
        }
    }
}
