// Stand-in for Unity's UnityEngine.AudioSource: holds its settings; nothing is heard.
namespace UnityEngine
{
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }

        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { }
    }
}

// Unity's UnityEngine.Audio namespace: the code only imports it.
namespace UnityEngine.Audio
{
    internal static class NamespaceMarker { }
}
