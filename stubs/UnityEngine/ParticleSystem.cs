// Stand-in for Unity's UnityEngine.ParticleSystem: emitted particles move by their velocity and age each frame; no emission module.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public partial class ParticleSystem : Component
    {
        private static readonly List<ParticleSystem> s_all = new List<ParticleSystem>();

        private readonly List<Particle> m_particles = new List<Particle>();
        private bool m_playing;
        private bool m_paused;
        internal int m_maxParticles = 1000;
        internal float m_startLifetime = 5f;
        internal float m_startSpeed = 5f;
        internal float m_startSize = 1f;
        internal Color m_startColor = Color.white;
        internal bool m_loop = true;
        internal float m_duration = 5f;
        internal bool m_playOnAwake = true;
        internal bool m_useUnscaledTime;
        internal float m_simulationSpeed = 1f;

        public ParticleSystem()
        {
            lock (s_all) s_all.Add(this);
        }

        public partial struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color startColor { get; set; }
            public float rotation { get; set; }
            public uint randomSeed { get; set; }
        }

        public partial struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) : this() { this.constant = constant; constantMin = constant; constantMax = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public partial struct MainModule
        {
            private readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem system) { m_system = system; }
            public int maxParticles { get { return m_system.m_maxParticles; } set { m_system.m_maxParticles = value; } }
            public MinMaxCurve startLifetime { get { return m_system.m_startLifetime; } set { m_system.m_startLifetime = value.constant; } }
            public MinMaxCurve startSpeed { get { return m_system.m_startSpeed; } set { m_system.m_startSpeed = value.constant; } }
            public MinMaxCurve startSize { get { return m_system.m_startSize; } set { m_system.m_startSize = value.constant; } }
            public Color startColor { get { return m_system.m_startColor; } set { m_system.m_startColor = value; } }
            public bool loop { get { return m_system.m_loop; } set { m_system.m_loop = value; } }
            public float duration { get { return m_system.m_duration; } set { m_system.m_duration = value; } }
            public bool playOnAwake { get { return m_system.m_playOnAwake; } set { m_system.m_playOnAwake = value; } }
            public bool useUnscaledTime { get { return m_system.m_useUnscaledTime; } set { m_system.m_useUnscaledTime = value; } }
            public float simulationSpeed { get { return m_system.m_simulationSpeed; } set { m_system.m_simulationSpeed = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return ParticleSystemSimulationSpace.World; } set { } }
        }

        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying { get { return m_playing && !m_paused; } }
        public bool isPaused { get { return m_paused; } }
        public bool isStopped { get { return !m_playing && m_particles.Count == 0; } }
        public bool isEmitting { get { return m_playing && !m_paused; } }
        public int particleCount { get { return m_particles.Count; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            m_playing = true;
            m_paused = false;
            if (withChildren) foreach (var c in Children()) c.Play(false);
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            m_paused = true;
            if (withChildren) foreach (var c in Children()) c.Pause(false);
        }

        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            m_playing = false;
            m_paused = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) m_particles.Clear();
            if (withChildren) foreach (var c in Children()) c.Stop(false, stopBehavior);
        }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
            m_particles.Clear();
            if (withChildren) foreach (var c in Children()) c.Clear(false);
        }

        public bool IsAlive() { return m_playing || m_particles.Count > 0; }

        /// <summary>Adds particles at the system's position moving along its forward axis; the system starts playing.</summary>
        public void Emit(int count)
        {
            m_playing = true;
            for (var i = 0; i < count && m_particles.Count < m_maxParticles; i++)
            {
                m_particles.Add(new Particle
                {
                    position = transform.position,
                    velocity = transform.forward * m_startSpeed,
                    remainingLifetime = m_startLifetime,
                    startLifetime = m_startLifetime,
                    startSize = m_startSize,
                    startColor = m_startColor,
                });
            }
        }

        public int GetParticles(Particle[] particles)
        {
            var n = Math.Min(particles.Length, m_particles.Count);
            for (var i = 0; i < n; i++) particles[i] = m_particles[i];
            return n;
        }

        /// <summary>Replaces the live particles; those with no lifetime left are removed.</summary>
        public void SetParticles(Particle[] particles, int size)
        {
            m_particles.Clear();
            for (var i = 0; i < Math.Min(size, particles.Length); i++)
                if (particles[i].remainingLifetime > 0f) m_particles.Add(particles[i]);
        }

        public void SetParticles(Particle[] particles) { SetParticles(particles, particles.Length); }

        private IEnumerable<ParticleSystem> Children()
        {
            return gameObject.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);
        }

        /// <summary>Host: ages and moves the particles of every active, unpaused system.</summary>
        internal static void SimulateAll()
        {
            ParticleSystem[] all;
            lock (s_all)
            {
                s_all.RemoveAll(p => p.m_destroyed);
                all = s_all.ToArray();
            }
            foreach (var ps in all)
            {
                if (ps.gameObject == null || !ps.gameObject.IsLive || ps.m_paused || ps.m_particles.Count == 0) continue;
                var dt = (ps.m_useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * ps.m_simulationSpeed;
                for (var i = ps.m_particles.Count - 1; i >= 0; i--)
                {
                    var p = ps.m_particles[i];
                    p.remainingLifetime -= dt;
                    if (p.remainingLifetime <= 0f)
                    {
                        ps.m_particles.RemoveAt(i);
                        continue;
                    }
                    p.position += p.velocity * dt;
                    ps.m_particles[i] = p;
                }
            }
        }

        internal static void Reset()
        {
            lock (s_all) s_all.Clear();
        }
    }
}
