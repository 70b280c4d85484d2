/*
 * Each Report overload flattens its arguments into text parts: AnalyticArg values go through Part,
 * and strings pass as given. The parts keep their order behind the event name, and Id drops every
 * null or empty one before joining them with ':'. Overloads that end in an int send that int as
 * the design event's value instead of making it part of the id. The rest send the id alone through
 * Design.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GameAnalyticsSDK;

namespace Assets.game.logic.analytics
{
    /// <summary>
    /// Sends events to GameAnalytics. Level start, completion and failure go out as progression
    /// events; every other event becomes a design event whose id joins the event name and its
    /// string parts with ':' (empty parts left out), and an int argument in the last position
    /// becomes the event value.
    /// </summary>
    public class GameAnalyticsWrapper : BaseAnalytics
    {
        public override void LevelStart(string level)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, level);
        }

        public override void LevelCompleted(string level)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, level);
        }

        public override void LevelFail(string level)
        {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, level);
        }

        protected override void Report(string evt)
        {
            Design(evt);
        }

        /// <summary>
        /// Report("buy", arg1, arg2) with argument values "gold" and 3 sends the id "buy:gold:3".
        /// </summary>
        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2)
        {
            Design(evt, Part(arg1), Part(arg2));
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
            Design(evt, Part(arg1), Part(arg2), Part(arg3));
        }

        protected override void Report(string evt, string p1, string p2)
        {
            Design(evt, p1, p2);
        }

        /// <summary>
        /// Report("coins", "shop", 50) sends the id "coins:shop" with the value 50.
        /// </summary>
        protected override void Report(string evt, string p1, int p2)
        {
            GameAnalytics.NewDesignEvent(Id(evt, p1), p2);
        }

        protected override void Report(string evt, string p1, string p2, string p3)
        {
            Design(evt, p1, p2, p3);
        }

        protected override void Report(string evt, string p1, string p2, int p3)
        {
            GameAnalytics.NewDesignEvent(Id(evt, p1, p2), p3);
        }

        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1)
        {
            Design(evt, p1, p2, Part(arg1));
        }

        protected override void Report(string evt, string p1, string p2, string p3, string p4)
        {
            Design(evt, p1, p2, p3, p4);
        }

        protected override void Report(string evt, string p1, string p2, string p3, int p4)
        {
            GameAnalytics.NewDesignEvent(Id(evt, p1, p2, p3), p4);
        }

        protected override void Report(string evt, string p1, string p2, string p3, AnalyticArg arg1)
        {
            Design(evt, p1, p2, p3, Part(arg1));
        }

        private static void Design(params string[] parts)
        {
            GameAnalytics.NewDesignEvent(Id(parts));
        }

        private static string Part(AnalyticArg arg)
        {
            // Invariant culture keeps ids the same across device locales, so 1.5 reads "1.5"
            // rather than "1,5". A null value converts to an empty string, which Id then leaves
            // out.
            return Convert.ToString(arg.GetValue(), CultureInfo.InvariantCulture);
        }

        private static string Id(params string[] parts)
        {
            // Null and empty parts are skipped instead of joined, so no "::" or trailing ':'
            // appears. For example, Id("win", "", "3") gives "win:3", and a call whose parts are
            // all empty gives an empty id.
            var kept = new List<string>();
            foreach (var part in parts)
                if (!string.IsNullOrEmpty(part)) kept.Add(part);
            return string.Join(":", kept.ToArray());
        }
    }
}
