/*
 * Runs a daily bonus sequence from a WeekBonusDef and keeps the current day and the next opening
 * time in local storage. Day 0 means the sequence has not started. ActivateNextBonus moves to day
 * 1 and opens the next bonus after firstInterval; later calls add one day and use interval.
 * timeToNextBonus computes the remaining time and also reads a TimerAtom created with 1f.
 * canGetNextBonus is true only when that time is exactly zero.
 */
using System;
using Assets.game.model.shared.award;
using Assets.game.model.weekBonus;
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.weekBonus {
	public class WeekBonus {
		private readonly WeekBonusDef m_def;

		public IMutableAtom<ObscuredInt> currentDay { get; private set; }

		private IMutableAtom<DateTime> nextTakeBonusTime { get; set; }

		public IAtom<TimeSpan?> timeToNextBonus { get; private set; }

		public IAtom<bool> canGetNextBonus { get; private set; }

		public int daysCount {get {return m_def.awards.Length;}}

		private readonly IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);

		private TimerAtom m_timer = new TimerAtom(1f);

		public WeekBonus(WeekBonusDef def) {
			m_def = def;

			currentDay = m_localStorage.IntValue("dailyBonusCurrentDay", 0);
			nextTakeBonusTime = m_localStorage.DateTimeValue("dailyBonusNextBonusTime");
			// On the first run nothing is stored, so the first opening is set firstInterval from
			// now.
			if (nextTakeBonusTime.value == default(DateTime)) nextTakeBonusTime.value = DateTime.Now + m_def.firstInterval;

			timeToNextBonus = Atom.Func<TimeSpan?>(() => {
											m_timer.Get();
											var curDay = currentDay.value;
											// There is no countdown before activation or after the
											// last award day. With 7 awards, day 8 returns null.
											if (curDay == 0 || curDay > m_def.awards.Length) return null;
											var t = nextTakeBonusTime.value - DateTime.Now;
											// Clamped so that an overdue bonus shows zero instead
											// of a negative time.
											return t <= TimeSpan.Zero ? TimeSpan.Zero : t;
										});

			canGetNextBonus = Atom.Func(() => {
											var t = timeToNextBonus.value;
											return t != null && t == TimeSpan.Zero;
										});
		}


		public string GetTypeByDay(int day) {
			// Days are 1-based: day 1 maps to index 0.
			if (day <= 0 || day > m_def.types.Length) throw new IndexOutOfRangeException("day");

			return m_def.types[day - 1];
		}

		public AwardDef GetAwardByDay(int day) {
			if (day <= 0 || day > m_def.awards.Length) throw new IndexOutOfRangeException("day");

			return m_def.awards[day - 1];
		}

        public void ActivateNextBonus() {
			if (currentDay.value == 0) {
				currentDay.value = 1;
				nextTakeBonusTime.value = DateTime.Now + m_def.firstInterval;
			} else {
				currentDay.value++;
				nextTakeBonusTime.value = DateTime.Now + m_def.interval;
			}
		}
	}
}
