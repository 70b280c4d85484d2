/*
 * Draws the live particles of one system toward a target transform each frame by steering their
 * velocities. Each particle is killed once it crosses the target, and onParticleDestroyed is
 * raised for it. When a playing system has no particles left, onStop is raised and the system is
 * stopped. With ExecuteInEditMode, the same steering also runs in the editor.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.game.views.currencies
{
    [RequireComponent(typeof(ParticleSystem))]
    [ExecuteInEditMode]
    public class MoveParticlesToTarget : MonoBehaviour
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

        private void OnEnable()
        {
            if (m_particleSystem == null)
            {
                enabled = false;
                return;
            }

            // GetParticles reads no more particles than this buffer holds, so the buffer is sized
            // to maxParticles when the component is enabled.
            m_particles = new ParticleSystem.Particle[m_particleSystem.main.maxParticles];
        }

        /// <summary>
        /// Emits even while the particle object is inactive: the object is switched on first.
        /// </summary>
        public void Emit(int count)
        {
            gameObject.SetActive(true);
            if (m_particleSystem != null)
                m_particleSystem.Emit(count);
        }

        private void LateUpdate()
        {
            if (!m_target)
                return;

            if (!m_particleSystem.isPlaying)
                return;

            // This is the offset from the target to this object. A particle whose own offset from
            // the target gives a dot product of zero or less with it has reached or passed the
            // target.
            var prevDirection = transform.position - m_target.position;

            var count = m_particleSystem.GetParticles(m_particles);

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

                // The velocity is nudged toward one of length m_speed pointing at the target,
                // changing by m_speedAcceleration units per second. Unscaled time keeps the
                // particles moving while the game is paused.
                particle.velocity += direction.normalized * Time.unscaledDeltaTime * m_speedAcceleration;

                var newDirection = particle.position - m_target.position;
                var dot = Vector3.Dot(prevDirection, newDirection);

                if (dot <= 0)
                {
                    particle.remainingLifetime = 0.0f;
                    m_onParticleDestroyed.Invoke();
                }

                // A particle is a copied struct, so changes only take effect once it is written
                // back here and the array is passed to SetParticles.
                m_particles[i] = particle;
            }

            m_particleSystem.SetParticles(m_particles, count);
        }
    }
}
