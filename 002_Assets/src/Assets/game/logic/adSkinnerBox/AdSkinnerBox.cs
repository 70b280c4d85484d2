/*
 * Decides whether an ad reward also gets one bonus ticket, following fixed win patterns. Three
 * stored values drive it: the start of the current window, a window counter and a request counter
 * within the window. Each PutAward call opens a new window once 12 hours have passed since the
 * start, resetting the request counter. It then picks the pattern for the window and checks the
 * character at the request counter.
 */
using Assets.game.logic.analytics;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using System;
using System.Linq;

namespace Assets.game.logic.adSkinnerBox {
	public class AdSkinnerBox {
		private readonly IAnalytics _analytics = Locator.Resolve<IAnalytics>();
		private readonly IStorage _storage = Locator.Resolve<IStorage>();

		private readonly IMutableAtom<DateTime> _lastDate;
		private readonly IMutableAtom<int> _day;
		private readonly IMutableAtom<int> _num;
		/// <summary>
		/// The window counter selects a pattern modulo 7, so window 8 uses the second string. A '+'
		/// at position n makes the n-th request in that window a win, and requests past the end of
		/// the string never win.
		/// </summary>
		private readonly string[] _awardMap = {
            "++++-++-+---+----+--+---------+-----+---+----------+",
            "+-+++-+-++----+-------+----+--+-+----+----+-----------+",
            "-+--+++-+---+---+---------+-+-----+-------------+",
            "+--++--+--+-+------++---+------+--------+----+",
            "-+-++--+-+----++++---------+------+-------+------+",
            "--++-+-++---+-------+---------+------+-----+",
            "++-+-+-++-+-+-----+--+---------+-----+---+----------+-+"
                                              };

		public AdSkinnerBox() {
			_lastDate = _storage.DateTimeValue("adskbox.ld");
			_day = _storage.SafeIntValue("adskbox.d", 0);
			_num = _storage.SafeIntValue("adskbox.n", 0);

			// On the first run, the window starts at construction time.
			if (_lastDate.value == default(DateTime)) _lastDate.value = DateTime.Now;
		}

		public AwardDef[] PutAward(AwardDef[] awards) {
			if (DateTime.Now - _lastDate.value >= TimeSpan.FromHours(12)) {
				_lastDate.value = DateTime.Now;
				_num.value = 0;
				_day.value++;
			}
		
			var map = _awardMap[_day.value % _awardMap.Length];

			var isWin = _num.value < map.Length && map[_num.value] == '+';

			_analytics.TrackAdSkinnerBox(_day.value + 1, _num.value + 1);

			_num.value++;

			// Union compares by AwardDef equality, so it also drops duplicates already present in
			// the input awards.
			return isWin ? awards.Union(new[] { AwardDef.NewTicketAward(1) }).ToArray() : awards;
		}
	}
}
