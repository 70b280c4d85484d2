using UnityEngine;

namespace DraneTro.Audio {
	/// <summary>
	/// A sound as the game names it: one of its clips is picked at random on each play. group is
	/// the mute group ("music", "effect"); looping events play one at a time, others overlap.
	/// </summary>
	[CreateAssetMenu(fileName = "AudioEvent", menuName = "DraneTro/Audio/Audio Event")]
	public class AudioEvent : ScriptableObject {
		public AudioClip[] clips {
			get {
				return m_clips;
			}
		}

		public string group {
			get {
				return m_group;
			}
		}

		public float volume {
			get {
				return m_volume;
			}
		}

		public bool loop {
			get {
				return m_loop;
			}
		}

		[SerializeField] private AudioClip[] m_clips = new AudioClip[0];
		[SerializeField] private string m_group = string.Empty;
		[SerializeField] private float m_volume = 1;
		[SerializeField] private bool m_loop;
	}
}
