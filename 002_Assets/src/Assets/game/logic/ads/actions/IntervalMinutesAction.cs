/*
 * Rule that passes once at least def.value minutes have elapsed since the oldest stored watch
 * time. It keeps countPerInterval slots, so up to that many uses fit inside one interval. Times
 * can persist in storage under serializeAs. Example: countPerInterval 2 and value 10. Uses at
 * 12:00 and 12:03 fill both slots. A check at 12:05 sees the oldest, 12:00, gets 5 < 10 and locks.
 * At 12:10 it passes.
 */
using System;
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.ads.actions {
	using model.ads;

	internal class IntervalMinutesAction : IAction {
		private readonly AdsActionDef m_def;
		private DateTime[] m_times;
		private readonly IStorage m_storage = Locator.Resolve<IStorage>();
		private static readonly ILog m_log = LogManager.GetLogger("Ads");

		public string name {
			get { return m_def.name; }
		}

		public IntervalMinutesAction(AdsActionDef def) {
			m_def = def;

			// Without stored data there is one MinValue slot, so the first check passes: the
			// elapsed time from MinValue is huge.
			if (m_def.serializeAs != null && m_storage.HasKey(m_def.serializeAs))
				m_times = AtomStorage.ParseDateTimeArray(m_storage.GetString(m_def.serializeAs, ""));
			else
				m_times = new[] { DateTime.MinValue };

			// Checked after the stored times are loaded, so a negative value still fails
			// construction.
			if (def.value < 0) throw new ArgumentOutOfRangeException("value", def.value + " at " + name);
		}

		public bool IsTrue(string caller) {
			var totalMinutesFromLastWatch = (DateTime.Now - GetMinDefeatAdsWatchTime()).TotalMinutes;

			if (totalMinutesFromLastWatch >= m_def.value) return true;

			m_log.DebugFormat("{0} locked by {1}: {2} < {3}", caller, m_def.name, Math.Round(totalMinutesFromLastWatch, 2), m_def.value);
			return false;
		}

		public void OnUse() {
			SetDefeatAdsLastWatchTime(DateTime.Now);
		}

		public void OnView() {
		}

		private DateTime GetMinDefeatAdsWatchTime() {
			var i = GetMinDateIndex(m_times);
			// -1 only for an empty array, for example when stored text parses to no dates. That
			// case is treated as never watched.
			return i == -1 ? DateTime.MinValue : m_times[i];
		}

		private void SetDefeatAdsLastWatchTime(DateTime dt) {
			// Resizing adds new MinValue slots or trims the newest ones; a countPerInterval of 0
			// still keeps one slot, so there is always one to overwrite.
			Array.Resize(ref m_times, Math.Max(1, m_def.countPerInterval));
			var i = GetMinDateIndex(m_times);
			m_times[i] = dt;

			if (m_def.serializeAs != null) {
				m_log.DebugFormat("Save {0} as {1}", m_def.name, m_def.serializeAs);
				m_storage.SetString(m_def.serializeAs, AtomStorage.Stringify(m_times));
			}
		}

		/// <summary>
		/// Ties keep the lowest index, so slots that are still MinValue are filled from the front.
		/// </summary>
		private static int GetMinDateIndex(DateTime[] arr) {
			var min = -1;
			for (int i = 0; i < arr.Length; i++) {
				if (min == -1 || arr[i] < arr[min]) min = i;
			}
			return min;
		}
	}
}
