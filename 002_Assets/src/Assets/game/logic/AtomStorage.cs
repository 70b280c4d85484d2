/*
 * Exposes stored values of several types as mutable atoms over an IStorage, through extension
 * methods. Each atom's pull callback reads the key from storage, using its default when the key is
 * missing. When the request carries a new value, the callback first compares any cached value with
 * what storage holds now. A mismatch throws AtomCorruptedException; otherwise it writes the new
 * value and returns it. Arrays and DateTimes are stored as strings, with array items joined by the
 * separator, and the private parse and stringify helpers convert between that text and the typed
 * values.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Async;
using DraneTro.Storage;
using Assets.utils;
using System.Text;

// ReSharper disable InconsistentNaming
namespace Assets.game.logic {
	public static class AtomStorage {
		/// <summary>
		/// Separates array items in stored strings. An item that contains this separator would read
		/// back as two items, since parsing splits on every occurrence.
		/// </summary>
		private static string SEPARATOR = "|";
		private static string[] SEPARATOR_AS_ARRAY = new[] {SEPARATOR};

		#region core

		/// <summary>
		/// Every pull reads storage. A write is refused when the cached value no longer equals the
		/// stored one, so a changed stored value is reported instead of being silently overwritten.
		/// </summary>
		public static IMutableAtom<float> FloatValue(this IStorage storage, string key, float defaultValue = 0f) {
			return Atom.New(new AtomPullWithRequest<float>(next => {
																var val = storage.GetFloat(key, defaultValue);
																if (next.hasValue) {
																	if (next.hasCache && next.cache != val) throw CorruptedException(key, val, next.cache);
																	val = next.value;
																	storage.SetFloat(key, val);
																}

																return val;
															}));
		}

		/// <summary>
		/// Stored as an int. Only a stored 1 reads as true and any other number reads as false;
		/// writes store 1 or 0.
		/// </summary>
		public static IMutableAtom<ObscuredBool> BoolValue(this IStorage storage, string key, bool defaultValue = false) {
			return Atom.New(new AtomPullWithRequest<ObscuredBool>(next => {
																	var val = storage.GetInt(key, defaultValue ? 1 : 0) == 1;
																	if (next.hasValue) {
																		if (next.hasCache && next.cache != val) throw CorruptedException(key, (ObscuredBool) val, next.cache);
																		val = next.value;
																		storage.SetInt(key, val ? 1 : 0);
																	}

																	return val;
																}));
		}

		public static IMutableAtom<ObscuredInt> IntValue(this IStorage storage, string key, int defaultValue = 0) {
			return Atom.New(new AtomPullWithRequest<ObscuredInt>(next => {
																	var val = storage.GetInt(key, defaultValue);
																	if (next.hasValue) {
																		if (next.hasCache && next.cache != val) throw CorruptedException(key, (ObscuredInt) val, next.cache);
																		val = next.value;
																		storage.SetInt(key, val);
																	}

																	return val;
																}));
		}

		/// <summary>
		/// Same flow as IntValue, but it goes through GetSafeInt and SetSafeInt and yields a plain
		/// int atom.
		/// </summary>
		public static IMutableAtom<int> SafeIntValue(this IStorage storage, string key, int defaultValue) {
			return Atom.New(new AtomPullWithRequest<int>(next => {
																var val = storage.GetSafeInt(key, defaultValue);
																if (next.hasValue) {
																	if (next.hasCache && next.cache != val) throw CorruptedException(key, val, next.cache);
																	val = next.value;
																	storage.SetSafeInt(key, val);
																}

																return val;
															}));
		}

		public static IMutableAtom<string> StringValue(this IStorage storage, string key, string defaultValue = "") {
			return Atom.New(new AtomPullWithRequest<string>(next => {
																var val = storage.GetString(key, defaultValue);
																if (next.hasValue) {
																	if (next.hasCache && next.cache != val) throw CorruptedException(key, val, next.cache);
																	val = next.value;
																	storage.SetString(key, val);
																}

																return val;
															}));
		}

		/// <summary>
		/// The default is used only when the key is absent, so a present but empty string reads as
		/// an empty array. The cache check uses SequenceEqual, so different arrays with equal items
		/// pass. For example, a stored "a||b" reads as {"a","b"} because empty pieces are dropped.
		/// </summary>
		public static IMutableAtom<string[]> StringArrayValue(this IStorage storage, string key, string[] defaultValue = null) {
			return Atom.New(new AtomPullWithRequest<string[]>(next => {
																var val = storage.HasKey(key) ? ParseStringArray(storage.GetString(key, "")) : defaultValue;
																if (next.hasValue) {
																	if (next.hasCache && !next.cache.SequenceEqual(val)) throw CorruptedException<string>(key, Stringify(val), Stringify(next.cache));
																	val = next.value;
																	storage.SetString(key, Stringify(val));
																}

																return val;
															}));
		}

		/// <summary>
		/// A stored "3|10|7" reads as {3,10,7}. Any item that is not a number makes int.Parse throw
		/// on read.
		/// </summary>
		public static IMutableAtom<int[]> IntArrayValue(this IStorage storage, string key, int[] defaultValue = null) {
			return Atom.New(new AtomPullWithRequest<int[]>(next => {
																var val = storage.HasKey(key) ? ParseIntArray(storage.GetString(key, "")) : defaultValue;
																if (next.hasValue) {
																	if (next.hasCache && !next.cache.SequenceEqual(val)) throw CorruptedException(key, Stringify(val), Stringify(next.cache));
																	val = next.value;
																	storage.SetString(key, Stringify(val));
																}

																return val;
															}));
		}

		/// <summary>
		/// There are three stored states: an absent key gives the default, an empty string gives
		/// null, and any other text is parsed as a uint. Writing null stores "" through
		/// Nullable.ToString, so a written null reads back as null even when the default is not
		/// null.
		/// </summary>
		public static IMutableAtom<uint?> NullableUIntValue(this IStorage storage, string key, uint? defaultValue = null) {
			return Atom.New(new AtomPullWithRequest<uint?>(next => {
																var str = storage.HasKey(key) ? storage.GetString(key, "") : null;
																var val = str == null ? defaultValue : (string.IsNullOrEmpty(str) ? (uint?) null : uint.Parse(str));
																if (next.hasValue) {
																	if (next.hasCache && !Nullable.Equals(next.cache, val)) throw CorruptedException<uint?>(key, val, next.cache);
																	val = next.value;
																	storage.SetString(key, val.ToString());
																}

																return val;
															}));
		}

		/// <summary>
		/// An absent key yields the default. With default(DateTime), callers can detect a first
		/// run, as the AdSkinnerBox and WeekBonus constructors do.
		/// </summary>
		public static IMutableAtom<DateTime> DateTimeValue(this IStorage storage, string key, DateTime defaultValue = default(DateTime)) {
			return Atom.New(new AtomPullWithRequest<DateTime>(next => {
																  var val = storage.HasKey(key) ? DateTimeUtils.Parse(storage.GetString(key, "")) : defaultValue;
																  if (next.hasValue) {
																	  if (next.hasCache && next.cache != val) throw CorruptedException(key, val, next.cache);
																	  val = next.value;
																	  storage.SetString(key, DateTimeUtils.Stringify(val));
																  }

																  return val;
															  }));
		}

		public static IMutableAtom<DateTime[]> DateTimeArraysValue(this IStorage storage, string key, DateTime[] defaultValue = null) {
			return Atom.New(new AtomPullWithRequest<DateTime[]>(next => {
																	var val = storage.HasKey(key) ? ParseDateTimeArray(storage.GetString(key, "")) : defaultValue;
																	if (next.hasValue) {
																		if (next.hasCache && !next.cache.SequenceEqual(val)) throw CorruptedException<string>(key, Stringify(val), Stringify(next.cache));
																		val = next.value;
																		storage.SetString(key, Stringify(val));
																	}

																	return val;
																}));
		}

		private static string[] ParseStringArray(string str) {
			// Null stays null. RemoveEmptyEntries makes "" parse to an empty array.
			return str == null ? null : str.Split(SEPARATOR_AS_ARRAY, StringSplitOptions.RemoveEmptyEntries);
		}

		private static int[] ParseIntArray(string str) {
			return str == null ? null : Array.ConvertAll(str.Split(SEPARATOR_AS_ARRAY, StringSplitOptions.RemoveEmptyEntries), int.Parse);
		}

		private static string Stringify(string[] arr) {
			return arr == null ? null : String.Join(SEPARATOR, arr);
		}

		private static string Stringify(int[] arr) {
			return arr == null ? null : String.Join(SEPARATOR, Array.ConvertAll(arr, o => o.ToString()));
		}
		
		public static DateTime[] ParseDateTimeArray(string str) {
			if (str == null) return null;
			var arr = str.Split(SEPARATOR_AS_ARRAY, StringSplitOptions.RemoveEmptyEntries);
			var dates = new DateTime[arr.Length];
			for (var i = 0; i < dates.Length; i++) dates[i] = DateTimeUtils.Parse(arr[i]);
			return dates;
		}

		/// <summary>
		/// Shared buffer for Stringify(DateTime[]). Its length is reset to zero at the start of
		/// each call.
		/// </summary>
		private static readonly StringBuilder m_sb = new StringBuilder();
		public static string Stringify(DateTime[] arr) {
			if (arr == null) return null;
			m_sb.Length = 0;
			for (int i = 0; i < arr.Length; i++) m_sb.Append(DateTimeUtils.Stringify(arr[i])).Append(SEPARATOR);
			// Removes the separator appended after the last date, so two dates give "d1|d2". An
			// empty array appends nothing and yields "".
			if (m_sb.Length > 0) m_sb.Length -= 1;
			return m_sb.ToString();
		}

		/// <summary>
		/// The message puts the key, the freshly read stored value and the cached value side by
		/// side.
		/// </summary>
		private static AtomCorruptedException CorruptedException<T>(string key, T value, T cache) {
			return new AtomCorruptedException(string.Format("Storage corrupted: key={0}, storage={1}, cache={2}", key, value, cache));
		}

		#endregion
	}

	/// <summary>
	/// Thrown by the storage atoms when a write finds that the stored value and the cached value
	/// differ.
	/// </summary>
	public class AtomCorruptedException : ApplicationException {
		public AtomCorruptedException(string message) : base(message) { }
	}
}
