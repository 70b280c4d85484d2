/*
 * Reports filled non-banner ads to Kochava as AdView events; every Report override is empty.
 * TrackAd skips banners and takes the first request with AdNotAvailableReason.None as the serving
 * network. It maps "Rewarded" to "Rewarded Video" and passes other ad types through unchanged.
 */
using System;
using DraneTro.Advertisements;
using Kochava;
using Event = Kochava.Event;

namespace Assets.game.logic.analytics.kochava
{
    public class KochavaAnalytics : BaseAnalytics
    {
        public override void TrackAd(AdRequestStats stats)
        {
            if (stats.AdType == "Banner")
            {
                return;
            }

            // When no request was filled, no event is sent.
            var request = Array.Find(stats.Requests, o => o.Result == AdNotAvailableReason.None);
            if (request == null)
            {
                return;
            }

            // The placement is passed as given, including null or empty values, with no "default"
            // substitution.
            Tracker.SendEvent(new Event(EventType.AdView)
            {
                adNetworkName = request.Provider.Name,
                adType = stats.AdType == "Rewarded" ? "Rewarded Video" : stats.AdType,
                adPlacement = stats.Placement,
            });
        }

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
