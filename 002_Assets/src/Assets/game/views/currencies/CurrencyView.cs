using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.game.views.currencies
{
    /// <summary>
    /// Coin counter that pulses when its amount changes and emits coin particles from a given
    /// point.
    /// </summary>
    public sealed class CurrencyView : UIAnimatedView<ICurrencyModel>
    {
        public float m_animScale = 1.1f;
        public float m_animDuration = 0.2f;
        
        public TMP_Text m_amount;
        public TMP_Text m_message;
        public Button m_addButton;
        public ParticleSystem m_particles;
        private MoveParticlesToTarget _particlesController;

        private const string m_amountFormat = "{0}";

        private TweenBase m_amountTween;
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
            // The first render always sets the text; later ones only when the amount changes, so
            // repeated renders do not restart the pulse.
            if (!m_prevAmount.HasValue || m_prevAmount.Value != amount)
            {
                m_prevAmount = amount;
                m_amount.text = string.Format(m_amountFormat, amount);

                // Completing the running tween first keeps overlapping pulses from leaving the
                // text scaled.
                m_amountTween?.Complete();
                m_amountTween = Tween.scaleFromTo(m_amount.transform, Vector3.one * m_animScale, Vector3.one, m_animDuration);
                gameObject.StartTween(m_amountTween);
            }
        }

        public void Simulate(int count, Vector3 position, CurrencyPositionType type = CurrencyPositionType.Legacy)
        {
            var conPos = position;
            // Screen points are converted to world space on the counter's plane; legacy positions
            // are used as world positions.
            if (type == CurrencyPositionType.ScreenPoint)
                RectTransformUtility.ScreenPointToWorldPointInRectangle((RectTransform) transform, position,
                    Camera.main, out conPos);
            
            // The particle system keeps its own depth so emitted coins stay on the same plane.
            conPos.z = m_particles.transform.position.z;
            m_particles.transform.position = conPos;
            
            // An inactive particle object cannot emit, so emission goes through the particle mover
            // component when one is attached.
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
            // Particle callbacks can arrive after the model is cleared, so they are ignored then.
            if (model != null)
                model.onParticleDestroyed.TryInvoke();
        }

        public void OnParticlesStop()
        {
            if (model != null)
                model.onParticlesStop.TryInvoke();
        }
    }

    /// <summary>
    /// Steers live particles toward a target and removes each one once it has passed the target.
    /// </summary>
    [RequireComponent(typeof(ParticleSystem))]
    [ExecuteInEditMode]
    public class CurrencyAnimator : MonoBehaviour
    {
        [SerializeField] private ParticleSystem m_particleSystem;
        [SerializeField] private Transform m_target;
        [SerializeField] private float m_speed = 1.0f;
        [SerializeField] private float m_speedAcceleration;

        [SerializeField] private UnityEvent m_onParticleDestroyed = new UnityEvent();
        [SerializeField] private UnityEvent m_onStop = new UnityEvent();

        public ParticleSystem system => m_particleSystem;
        public int particlesCount => m_particleSystem.particleCount;
        public UnityEvent onStop => m_onStop;
        public UnityEvent onParticleDestroyed => m_onParticleDestroyed;
        private ParticleSystem.Particle[] m_particles;

        /// <summary>
        /// The buffer matches the system's max particle count so GetParticles can return every live
        /// particle; without a system the component disables itself.
        /// </summary>
        private void OnEnable()
        {
            if (m_particleSystem == null)
            {
                enabled = false;
                return;
            }

            m_particles = new ParticleSystem.Particle[m_particleSystem.main.maxParticles];
        }

        private void LateUpdate()
        {
            if (!m_target)
                return;

            if (!m_particleSystem.isPlaying)
                return;

            var prevDirection = transform.position - m_target.position;

            var count = m_particleSystem.GetParticles(m_particles);

            // No live particles ends the flight: the stop event fires once and the system stops,
            // so later frames return early.
            if (count == 0)
            {
                onStop.Invoke();
                m_particleSystem.Stop();
                return;
            }

            for (int i = 0; i < count; i++)
            {
                var particle = m_particles[i];
                var velocity = particle.velocity;
                var target = (m_target.position - particle.position).normalized * m_speed;

                var direction = target - velocity;

                // Velocity turns toward a target speed at a fixed acceleration, independent of
                // time scale.
                particle.velocity += direction.normalized * Time.unscaledDeltaTime * m_speedAcceleration;

                var newDirection = particle.position - m_target.position;
                // A non-positive dot product means the particle is now on the other side of the
                // target from this object, so it counts as arrived and is killed with the
                // destroyed event.
                var angle = Vector3.Dot(prevDirection, newDirection);

                if (angle <= 0)
                {
                    particle.remainingLifetime = 0.0f;
                    m_onParticleDestroyed.Invoke();
                }

                m_particles[i] = particle;
            }

            m_particleSystem.SetParticles(m_particles, count);
        }
    }
}
