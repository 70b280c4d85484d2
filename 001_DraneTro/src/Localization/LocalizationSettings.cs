using System;
using UnityEngine;

namespace DraneTro.Localization {
	/// <summary>
	/// The text tables: locales lists the locale names ("en", "ru"), and each entry holds one
	/// key's texts in the same order as locales.
	/// </summary>
	[CreateAssetMenu(fileName = "Localization", menuName = "DraneTro/Localization/Localization Settings")]
	public class LocalizationSettings : ScriptableObject {
		[Serializable]
		public class Entry {
			public string key;
			public string[] values = new string[0];
		}

		public string defaultLocale {
			get {
				return m_defaultLocale;
			}
		}

		public string[] locales {
			get {
				return m_locales;
			}
		}

		public Entry[] entries {
			get {
				return m_entries;
			}
		}

		[SerializeField] private string m_defaultLocale = "en";
		[SerializeField] private string[] m_locales = new string[0];
		[SerializeField] private Entry[] m_entries = new Entry[0];
	}
}
