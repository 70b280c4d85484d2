/*
 * Provides short L helpers that forward a key, optionally with named values, to
 * Localization.Localize. Also fills <name> placeholders in a line from alternating name/value
 * arguments.
 */
using DraneTro.Localization;
 
namespace DraneTro.Localization {
	public static class StaticImport {
		public static string L(string key) => Localization.Localize(key);
		public static string L(string key, string name1, object value1) => Localization.Localize(key, name1, value1);
		public static string L(string key, string name1, object value1, string name2, object value2) => Localization.Localize(key, name1, value1, name2, value2);
		public static string L(string key, string name1, object value1, string name2, object value2, string name3, object value3) => Localization.Localize(key, name1, value1, name2, value2, name3, value3);
		public static string L(string key, params object[] args) => Localization.Localize(key, args);
	}
 
	public static class StringUtils {
		/// <summary>
		/// Scans for each '&lt;' and tries every name in args (even slots) against the text up to
		/// the following '&gt;'. For example, "Hi &lt;n&gt;!" with {"n","Bob"} gives "Hi Bob!".
		/// </summary>
		public static string Replace(string line, object[] args) {
			if(string.IsNullOrEmpty(line)) {
				return string.Empty;
			}
		 
			// Empty args returns the line unchanged without touching the shared builder.
			if(args.Length == 0) {
				return line;
			}
		 
			// The builder is static and shared, so calls must not overlap.
			builder.Length = 0;
		 
			string placeholder;
			int startIndex = 0;
			int len = line.Length;
		 
			while(startIndex < len) {
				int index = line.IndexOf('<', startIndex);
				if(index == -1) {
					break;
				}
		 
				builder.Append(line, startIndex, index - startIndex);
		 
				bool replaced = false;
				for(int i = 0; i < args.Length; i += 2) {
					int newIndex;
					// A name is skipped if it is not a string. It is also skipped if its closing
					// '>' would fall at or past the end of the line.
					if((placeholder = args[i] as string) != null && (newIndex = index + placeholder.Length + 1) < len && line[newIndex] == '>' && string.Compare(line, index + 1, placeholder, 0, placeholder.Length) == 0) {
						builder.Append(args[i + 1]);
						startIndex = newIndex + 1;
						replaced = true;
						break;
					}
				}
		 
				// An unmatched '<' is copied literally, and scanning resumes just after it.
				if(!replaced) {
					builder.Append('<');
					startIndex = index + 1;
				}
			}
		 
			if(startIndex < line.Length) {
				builder.Append(line, startIndex, line.Length - startIndex);
			}
		 
			return builder.ToString();
		}
		private static System.Text.StringBuilder builder = new System.Text.StringBuilder();
	}
}
