namespace DraneTro.Localization {
	/// <summary>
	/// Key extensions: the localized text of a key.
	/// </summary>
	public static class LocalizationExtensions {
		/// <summary>
		/// The localized text of the key, its &lt;name&gt; placeholders filled from the
		/// name/value pairs.
		/// </summary>
		public static string Localize(this string key, params object[] nameValuePairs) {
			return Localization.Localize(key, nameValuePairs);
		}

		public static string L(this string key, params object[] nameValuePairs) {
			return Localization.Localize(key, nameValuePairs);
		}
	}
}
