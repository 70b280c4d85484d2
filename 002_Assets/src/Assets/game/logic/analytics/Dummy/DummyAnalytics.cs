/*
 * Drops every event reported through this class: it overrides only the Report overloads, and all
 * of them have empty bodies. Each BaseAnalytics method still builds its arguments, such as rarity
 * keys or the invariant price string, before making a call that sends nothing. It can be used
 * wherever an IAnalytics is required and no backend should receive data.
 */
namespace Assets.game.logic.analytics.Dummy
{
    public sealed class DummyAnalytics : BaseAnalytics
    {
        /// <summary>
        /// Reached by the bare events GrabDailyBonus, OpenStore and OpenPvp.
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
    }
}
