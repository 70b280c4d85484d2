using UnityEngine;

namespace DraneTro.Audio {
	/// <summary>
	/// Plays one AudioEvent through its own AudioSource on the shared audio object. A player
	/// without an event is silent.
	/// </summary>
	public class AudioPlayer {
		private readonly AudioEvent m_event;
		private AudioSource m_source;

		public AudioPlayer(AudioEvent audioEvent) {
			m_event = audioEvent;
		}

		/// <summary>
		/// A looping event restarts; any other is played over what is already playing.
		/// </summary>
		public void Play() {
			if(m_event == null || m_event.clips.Length == 0) {
				return;
			}

			var clip = m_event.clips[Random.Range(0, m_event.clips.Length)];
			var source = GetSource();
			source.mute = Audio.isGroupMuted(m_event.group);

			if(m_event.loop) {
				source.clip = clip;
				source.volume = m_event.volume;
				source.loop = true;
				source.Play();
			} else {
				source.PlayOneShot(clip, m_event.volume);
			}
		}

		public void Stop() {
			if(m_source) {
				m_source.Stop();
			}
		}

		internal void UpdateMute() {
			if(m_source && m_event != null) {
				m_source.mute = Audio.isGroupMuted(m_event.group);
			}
		}

		private AudioSource GetSource() {
			if(!m_source) {
				m_source = Audio.host.AddComponent<AudioSource>();
				m_source.playOnAwake = false;
			}

			return m_source;
		}
	}
}
