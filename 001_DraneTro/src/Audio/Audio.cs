using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Audio {
	/// <summary>
	/// Registry of the AudioEvents by name and of their players (one per event), plus mute groups
	/// kept in PlayerPrefs under "Audio.muted.&lt;group&gt;".
	/// </summary>
	public static class Audio {
		private const string MUTED_KEY = "Audio.muted.";

		private static readonly Dictionary<string, AudioEvent> m_events = new Dictionary<string, AudioEvent>();
		private static readonly Dictionary<AudioEvent, AudioPlayer> m_players = new Dictionary<AudioEvent, AudioPlayer>();
		private static GameObject m_host;

		public static event Action<string, bool> groupMutedChanged;

		/// <summary>
		/// Registers the events under their names; null entries are skipped.
		/// </summary>
		public static void Init(AudioEvent[] events) {
			foreach(var audioEvent in events) {
				if(audioEvent != null) {
					m_events[audioEvent.name] = audioEvent;
				}
			}
		}

		/// <summary>
		/// An unknown name logs a warning and gives a silent player.
		/// </summary>
		public static AudioPlayer GetPlayer(string name) {
			AudioEvent audioEvent;
			if(!m_events.TryGetValue(name, out audioEvent)) {
				Debug.LogWarningFormat("Audio event '{0}' not registered", name);
				return new AudioPlayer(null);
			}

			return GetPlayer(audioEvent);
		}

		public static AudioPlayer GetPlayer(AudioEvent audioEvent) {
			if(audioEvent == null) {
				return new AudioPlayer(null);
			}

			AudioPlayer player;
			if(!m_players.TryGetValue(audioEvent, out player)) {
				m_players.Add(audioEvent, player = new AudioPlayer(audioEvent));
			}

			return player;
		}

		public static bool isGroupMuted(string group) {
			return PlayerPrefs.GetInt(MUTED_KEY + group, 0) != 0;
		}

		/// <summary>
		/// Mutes or unmutes the group's players at once; groupMutedChanged is raised only on a
		/// change.
		/// </summary>
		public static void SetGroupMuted(string group, bool muted) {
			if(isGroupMuted(group) == muted) {
				return;
			}

			PlayerPrefs.SetInt(MUTED_KEY + group, muted ? 1 : 0);
			foreach(var player in m_players.Values) {
				player.UpdateMute();
			}

			if(groupMutedChanged != null) {
				groupMutedChanged(group, muted);
			}
		}

		/// <summary>
		/// The object holding the players' sources; kept across scene loads.
		/// </summary>
		internal static GameObject host {
			get {
				if(!m_host) {
					m_host = new GameObject("Audio");
					UnityEngine.Object.DontDestroyOnLoad(m_host);
				}

				return m_host;
			}
		}
	}
}
