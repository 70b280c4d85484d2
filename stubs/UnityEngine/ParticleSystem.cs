// Stand-in for Unity's UnityEngine.ParticleSystem: emitted particles move by their velocity and age each frame; no emission module.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        private const float Lifetime = 5f;
        private const float Speed = 5f;
        private static readonly List<ParticleSystem> s_all = new List<ParticleSystem>();

        private readonly List<Particle> m_particles = new List<Particle>();
        private bool m_playing;
        private int m_maxParticles = 1000;

        public ParticleSystem() { s_all.Add(this); }

        public partial struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
        }

        public partial struct MainModule
        {
            private readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem system) { m_system = system; }
            public int maxParticles { get { return m_system.m_maxParticles; } set { m_system.m_maxParticles = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying { get { return m_playing; } }

        public int particleCount { get { return m_particles.Count; } }

        public void Play() { SetPlaying(true); }

        public void Stop() { SetPlaying(false); }

        public void Stop(bool withChildren)
        {
            if (withChildren) SetPlaying(false);
            else m_playing = false;
        }

        /// <summary>This system and the ones below it; live particles stay until they age out.</summary>
        private void SetPlaying(bool playing)
        {
            foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>(true)) ps.m_playing = playing;
        }

        /// <summary>Adds particles at the system's position moving along its forward axis; the system starts playing.</summary>
        public void Emit(int count)
        {
            m_playing = true;
            for (var i = 0; i < count && m_particles.Count < m_maxParticles; i++)
                m_particles.Add(new Particle { position = transform.position, velocity = transform.forward * Speed, remainingLifetime = Lifetime });
        }

        public int GetParticles(Particle[] particles)
        {
            var n = System.Math.Min(particles.Length, m_particles.Count);
            m_particles.CopyTo(0, particles, 0, n);
            return n;
        }

        /// <summary>Replaces the live particles; those with no lifetime left are removed.</summary>
        public void SetParticles(Particle[] particles, int size)
        {
            m_particles.Clear();
            for (var i = 0; i < size && i < particles.Length; i++)
                if (particles[i].remainingLifetime > 0f) m_particles.Add(particles[i]);
        }

        /// <summary>Host: ages and moves the particles of every system active in a scene.</summary>
        internal static void SimulateAll()
        {
            s_all.RemoveAll(p => p.m_destroyed);
            var dt = Time.deltaTime;
            foreach (var ps in s_all.ToArray())
            {
                if (ps.gameObject == null || !ps.gameObject.IsLive) continue;
                for (var i = ps.m_particles.Count - 1; i >= 0; i--)
                {
                    var p = ps.m_particles[i];
                    p.remainingLifetime -= dt;
                    p.position += p.velocity * dt;
                    if (p.remainingLifetime <= 0f) ps.m_particles.RemoveAt(i);
                    else ps.m_particles[i] = p;
                }
            }
        }

        internal static void Reset() { s_all.Clear(); }
    }
}
