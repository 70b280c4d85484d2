// Stand-in for Unity's audio (AudioSource, AudioListener): playback state only, no sound.
namespace UnityEngine
{
    public partial class AudioSource : Behaviour
    {
        private bool m_playing;
        private float m_startTime;

        public AudioSource() { volume = 1f; pitch = 1f; playOnAwake = true; }

        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; }
        public bool ignoreListenerPause { get; set; }

        /// <summary>Placeholder clips have no length, so only looping sources keep playing.</summary>
        public bool isPlaying
        {
            get { return m_playing && (loop || (clip != null && Time.unscaledTime - m_startTime < clip.length)); }
        }

        public float time { get { return m_playing ? Time.unscaledTime - m_startTime : 0f; } set { m_startTime = Time.unscaledTime - value; } }

        public void Play()
        {
            m_playing = true;
            m_startTime = Time.unscaledTime;
        }

        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_playing = false; }
        public void Pause() { m_playing = false; }
        public void UnPause() { m_playing = true; }
    }

    public partial class AudioListener : Behaviour
    {
        public static float volume { get; set; }
        public static bool pause { get; set; }

        static AudioListener() { volume = 1f; }
    }
}

namespace UnityEngine.Audio
{
    public partial class AudioMixer : Object { }

    public partial class AudioMixerGroup : Object { }
}
