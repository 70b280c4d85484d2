/*
 * Sends only level, PvP level and first-interaction events to Unity Analytics. Every Report
 * overload is empty, so all other BaseAnalytics events produce nothing here, including the
 * non-virtual GameOver, TrackScreenOpen and TrackAdSkinnerBox. Start, complete, fail, quit and
 * first interaction use Unity's standard AnalyticsEvent calls. Restart, recomplete and the PvP
 * events go through the private Level helper as custom events.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace Assets.game.logic.analytics.UnityAnalytics
{
    public class UnityAnalytics : BaseAnalytics
    {
        /// <summary>
        /// Empty overloads: every base method that is not overridden below ends here and is
        /// dropped.
        /// </summary>
        protected override void Report(string evt)
        {
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2)
        {
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
        }

        protected override void Report(string evt, string p1, string p2)
        {
        }

        protected override void Report(string evt, string p1, int p2)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3)
        {
        }

        protected override void Report(string evt, string p1, string p2, int p3)
        {
        }

        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3, string p4)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3, int p4)
        {
        }

        protected override void Report(string evt, string p1, string p2, string p3, AnalyticArg arg1)
        {
        }

        public override void FirstInteraction(string actionId)
        {
            AnalyticsEvent.FirstInteraction(actionId);
        }

        public override void LevelStart(string level)
        {
            AnalyticsEvent.LevelStart(level);
        }

        public override void LevelRestart(string level)
        {
            // No standard restart call is used. The helper sends a custom level_restart event
            // instead.
            Level("level_restart", level);
        }

        public override void LevelCompleted(string level)
        {
            AnalyticsEvent.LevelComplete(level);
        }

        public override void LevelRecompleted(string level)
        {
            Level("level_recomplete", level);
        }

        public override void LevelFail(string level)
        {
            AnalyticsEvent.LevelFail(level);
        }

        public override void LevelQuit(string level)
        {
            AnalyticsEvent.LevelQuit(level);
        }

        public override void PvpLevelStart(string level, int num)
        {
            // Custom event level_pvp_start, carrying only level_name.
            Level("level_pvp_start", level);
        }

        public override void PvpLevelCompleted(string level, int num)
        {
            Level("level_pvp_complete", level);
        }

        public override void PvpLevelQuit(string level, int num)
        {
            Level("level_pvp_quit", level);
        }

        /// <summary>
        /// level is typed object so it can go straight into the parameter dictionary. For example,
        /// Level("level_pvp_quit", "5") sends level_pvp_quit with level_name = "5".
        /// </summary>
        private void Level(string name, object level)
        {
            AnalyticsEvent.Custom(name, new Dictionary<string, object>
            {{"level_name", level}});
        }
    }
}
