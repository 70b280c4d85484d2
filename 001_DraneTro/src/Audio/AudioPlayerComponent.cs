using UnityEngine;

namespace DraneTro.Audio {
	/// <summary>
	/// Base of components that play the AudioEvent set in the inspector through m_player.
	/// </summary>
	public abstract class AudioPlayerComponent : MonoBehaviour {
		[SerializeField] private AudioEvent m_audioEvent;

		protected AudioPlayer m_player;

		protected virtual void Awake() {
			m_player = Audio.GetPlayer(m_audioEvent);
		}
	}
}
