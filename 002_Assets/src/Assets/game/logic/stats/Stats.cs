/*
 * Counts app sessions and accumulates total play time in storage. Each construction adds one to
 * the stored session count. Start and Stop bracket a resumed period: Start loads the stored total
 * in minutes, and Stop saves that total plus the time since Start, rounded to three decimals. The
 * tracking flag makes repeated calls to either method do nothing.
 */
using System;
using DraneTro.Storage;
using DraneTro.Unity;
using Assets.game.logic;

namespace Assets.game.logic.stats {
	public class Stats {
		private readonly IStorage m_storage = Locator.Resolve<IStorage>();

		private bool m_tracking;
		private DateTime m_currentResumeStartTime = DateTime.Now;
		private DateTime m_sessionStartTime = DateTime.Now;
		private float m_startTotalSessionLengthMinutes;

		public int sessionsCount { get { return m_sessionsCount; } }
		private int m_sessionsCount;

		public Stats() {
			m_sessionsCount = Math.Min(m_storage.GetInt("stats.sc", 0) + 1, Int32.MaxValue - 1);
			m_storage.SetInt("stats.sc", m_sessionsCount);
		}

		public void Start() {
			if (m_tracking) return;
			m_tracking = true;
			m_currentResumeStartTime = DateTime.Now;
			m_startTotalSessionLengthMinutes = m_storage.GetFloat("stats.sl", 0f);
		}

		public void Stop() {
			if (!m_tracking) return;
			m_tracking = false;
			m_storage.SetFloat("stats.sl", (float) Math.Round(totalSessionsTimeSpan.TotalMinutes, 3));
		}

		public TimeSpan currentSessionTimeSpan { get { return DateTime.Now - m_sessionStartTime; } }
		public TimeSpan currentResumeTimeSpan { get { return DateTime.Now - m_currentResumeStartTime; } }
		/// <summary>
		/// For example, 10.5 stored minutes plus 2 minutes since Start give 12.5 minutes. Before
		/// any Start, the stored part is 0.
		/// </summary>
		public TimeSpan totalSessionsTimeSpan { get { return TimeSpan.FromMinutes(m_startTotalSessionLengthMinutes) + currentResumeTimeSpan; } }
	}
}
