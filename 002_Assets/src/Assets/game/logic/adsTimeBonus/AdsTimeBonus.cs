/*
 * Offers a timed gold bonus that becomes ready once a configured number of minutes has passed
 * since it was last taken, with a separate first award used until the first take. The first-award
 * flag and the last take time are kept in storage. hasBonus and timeLeft are derived atoms over
 * CalcTimeLeft, which reads the timer atom and the current clock. Take moves the clock forward
 * only when the bonus is ready, but it always returns a gold award sized from the account's spin
 * gold fee.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.model.adsTimeBonus;
using Assets.game.model.shared.award;

namespace Assets.game.logic.adsTimeBonus
{
	public class AdsTimeBonus
	{
		public IAtom<bool> hasBonus { get; private set; }
		public IAtom<TimeSpan> timeLeft { get; private set; }

		private readonly IStorage m_storage = Locator.Resolve<IStorage>();
		private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		private readonly AdsTimeBonusDef m_def;

		private TimerAtom m_timer;
		private IMutableAtom<ObscuredBool> m_isFirst;
		private IMutableAtom<DateTime> m_lastTime;

		public AdsTimeBonus(AdsTimeBonusDef def)
		{
			m_def = def;

			m_timer = new TimerAtom(1);

			m_isFirst = AtomStorage.BoolValue(m_storage, "dbf", true);
			m_lastTime = AtomStorage.DateTimeValue(m_storage, "dbl", new DateTime());

			// A default DateTime means no time was stored, so the first interval is counted from
			// now and the bonus is not ready at once.
			if (m_lastTime.value == new DateTime())
				m_lastTime.value = DateTime.Now;

			hasBonus = Atom.Func(IsBonusReady);
			timeLeft = Atom.Func(CalcTimeLeft);
		}

		private AdsTimeBonusAwardDef GetAward()
		{
			return m_isFirst.value ? m_def.firstAward : m_def.defaultAward;
		}

		public void GrantFirst()
		{
			if (!m_isFirst.value)
				return;

			// DateTime.MinValue makes the elapsed time longer than any interval, so the bonus is
			// ready at once. This only happens while the first award is still pending.
			m_lastTime.value = DateTime.MinValue;
		}
		
		public void SkipTimer()
		{
			m_lastTime.value = DateTime.MinValue;
		}
		
		public AwardDef Take()
		{
			// The award is chosen before m_isFirst is cleared below, so the first take pays
			// firstAward.
			var award = GetAward();
			if (hasBonus.value)
			{
				m_lastTime.value = DateTime.Now;
				m_analytics.GrabDailyBonus();
				if (m_isFirst.value)
					m_isFirst.value = false;
			}

			// For example, a fee of 200 with awardRoulettePercent 0.1 gives 20. With awardMin 50
			// the result is 50. The cast truncates toward zero.
			int amount = Math.Max(award.awardMin, (int) (m_account.spinGoldFee.value * award.awardRoulettePercent));
			return AwardDef.NewGoldAward(amount);
		}

		private bool IsBonusReady() => timeLeft.value == TimeSpan.Zero;
		private TimeSpan CalcTimeLeft()
		{
			m_timer.Get();
			var elapsed = DateTime.Now - m_lastTime.value;
			// The interval comes from whichever award is current, so the first and later bonuses
			// can wait for different times.
			var interval = TimeSpan.FromMinutes(GetAward().intervalMinutes);
			if (elapsed >= interval)
				return TimeSpan.Zero;
			return interval - elapsed;
		}
	}
}
