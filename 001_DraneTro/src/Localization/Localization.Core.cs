using System;
using System.Collections.Generic;
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Localization {
	/// <summary>
	/// Looks texts up by key in the current locale. A key missing there falls back to the default
	/// locale, then to the key itself. The chosen locale is kept in PlayerPrefs; the current locale
	/// is an atom, so texts computed in atoms follow a locale change.
	/// </summary>
	public static class Localization {
		private const string LOCALE_KEY = "Localization.locale";

		private static readonly Dictionary<string, Dictionary<string, string>> m_tables = new Dictionary<string, Dictionary<string, string>>();
		private static readonly IMutableAtom<string> m_locale = Atom.Value<string>(null);
		private static string m_defaultLocale;

		public static string currentLocale {
			get {
				return m_locale.value;
			}
		}

		/// <summary>
		/// Replaces the tables with the settings' ones and selects the saved locale if the settings
		/// have it, else the default one.
		/// </summary>
		public static void Initialize(LocalizationSettings settings) {
			m_tables.Clear();
			var locales = settings.locales;
			for(int i = 0; i < locales.Length; i++) {
				var table = new Dictionary<string, string>();
				foreach(var entry in settings.entries) {
					if(entry.values != null && i < entry.values.Length && entry.values[i] != null) {
						table[entry.key] = entry.values[i];
					}
				}

				m_tables[locales[i]] = table;
			}

			m_defaultLocale = settings.defaultLocale;

			var saved = PlayerPrefs.GetString(LOCALE_KEY, null);
			m_locale.value = saved != null && m_tables.ContainsKey(saved) ? saved : m_defaultLocale;
		}

		/// <summary>
		/// Switches and saves the locale; an unknown one throws ArgumentException.
		/// </summary>
		public static void SetLocale(string locale) {
			if(locale == null || !m_tables.ContainsKey(locale)) {
				throw new ArgumentException("Unknown locale " + locale, "locale");
			}

			PlayerPrefs.SetString(LOCALE_KEY, locale);
			PlayerPrefs.Save();
			m_locale.value = locale;
		}

		/// <summary>
		/// The text of key with its "&lt;name&gt;" placeholders replaced by the name/value pairs that
		/// follow, e.g. Localize("WIN", "gold", 5) turns "You win &lt;gold&gt;" into "You win 5".
		/// </summary>
		public static string Localize(string key, params object[] args) {
			var line = Find(m_locale.value, key) ?? Find(m_defaultLocale, key) ?? key;
			return StringUtils.Replace(line, args);
		}

		private static string Find(string locale, string key) {
			Dictionary<string, string> table;
			string line;
			if(locale == null || key == null || !m_tables.TryGetValue(locale, out table) || !table.TryGetValue(key, out line)) {
				return null;
			}

			return line;
		}
	}
}
