/*
 * Forwards analytics events to the AppMetrica SDK, turning each Report overload's positional
 * arguments into nested string-keyed dictionaries. The constructor subscribes to the SDK's
 * activation callback, which stores the config and sets _isReady. Until that callback fires, the
 * Report overloads drop their events rather than queue them. TrackAd builds a single "ad_stat"
 * event, keyed by ad type, that lists each provider's result and the placement's overall result.
 * Pair nests one key inside another's value, while ArgPair, ArgPair2 and ArgPair3 put AnalyticArg
 * name/value pairs at a single level.
 */
using System.Collections.Generic;
using DraneTro.Advertisements;

#pragma warning disable 618

namespace Assets.game.logic.analytics.AppMetrica
{
    public sealed class AppMetricaAnalytics : BaseAnalytics
    {
        private bool _isReady;
        private YandexAppMetricaConfig _config;

        public AppMetricaAnalytics()
        {
            // This callback is the only place _isReady becomes true; no shown code sets it back to
            // false.
            global::AppMetrica.Instance.OnActivation += x =>
            {
                _config = x;
                _isReady = true;
            };
        }

        public override void TrackAd(AdRequestStats stats)
        {
            // reqs maps each provider name to its result text. When the request carries a message,
            // the provider maps instead to a one-entry {result: message} dictionary.
            // Dictionary.Add throws ArgumentException if two requests share a provider name.
            var reqs = new Dictionary<string, object>();

            foreach (var request in stats.Requests)
            {
                if (request.Message != null)
                    reqs.Add(request.Provider.Name, new Dictionary<string, object>
                    {
                        { request.Result.ToString(), request.Message }
                    });
                else
                    reqs.Add(request.Provider.Name, request.Result.ToString());
            }

            // Null, empty or whitespace placements are reported under "default".
            var pkey = string.IsNullOrWhiteSpace(stats.Placement)
                ? "default"
                : stats.Placement;

            var dict = new Dictionary<string, object>();
            var adtype = stats.AdType;

            // Example: with AdType "Rewarded" and placement "shop", the payload is {"Rewarded":
            // {"providers": reqs, "placement": {"shop": overall result text}}}.
            dict[adtype] = new Dictionary<string, object>()
            {
                { "providers", reqs },
                { "placement", new Dictionary<string, object>
                {
                    { pkey, stats.Result.ToString() }
                }}
            };

            // This send does not consult _isReady.
            global::AppMetrica.Instance.ReportEvent("ad_stat", dict);
        }

        protected override void Report(string evt)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt);
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt, ArgPair2(arg1, arg2));
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt, ArgPair3(arg1, arg2, arg3));
        }

        /// <summary>
        /// Private worker for the two-parameter overloads; boxing the string or int to object lets
        /// both share one body. Example: Report("e", "a", 5) sends {a: 5}.
        /// </summary>
        private void Report(string evt, string p1, object p2)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, p2));
        }

        protected override void Report(string evt, string p1, string p2)
        {
            if (!_isReady)
                return;

            Report(evt, p1, (object) p2);
        }

        protected override void Report(string evt, string p1, int p2)
        {
            if (!_isReady)
                return;

            Report(evt, p1, (object) p2);
        }

        /// <summary>
        /// Nests one level deeper: Report("e", "a", "b", 7) sends {a: {b: 7}}.
        /// </summary>
        private void Report(string evt, string p1, string p2, object p3)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, p3)));
        }

        protected override void Report(string evt, string p1, string p2, string p3)
        {
            if (!_isReady)
                return;

            Report(evt, p1, p2, (object) p3);
        }

        protected override void Report(string evt, string p1, string p2, int p3)
        {
            if (!_isReady)
                return;

            Report(evt, p1, p2, (object) p3);
        }

        /// <summary>
        /// The AnalyticArg becomes the innermost dictionary: p1, p2 and an arg named n with value v
        /// give {p1: {p2: {n: v}}}.
        /// </summary>
        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, ArgPair(arg1))));
        }

        /// <summary>
        /// Three keys nest into three levels with the fourth value at the bottom, giving {p1: {p2:
        /// {p3: p4}}}.
        /// </summary>
        private void Report(string evt, string p1, string p2, string p3, object p4)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, Pair(p3, p4))));
        }

        protected override void Report(string evt, string p1, string p2, string p3, string p4)
        {
            if (!_isReady)
                return;

            Report(evt, p1, p2, p3, (object) p4);
        }

        /// <summary>
        /// This overload has no guard of its own. The private five-argument Report it calls checks
        /// _isReady, so the event is still dropped before activation.
        /// </summary>
        protected override void Report(string evt, string p1, string p2, string p3, int p4)
        {
            Report(evt, p1, p2, p3, (object) p4);
        }

        protected override void Report(string evt, string p1, string p2, string p3, AnalyticArg arg1)
        {
            if (!_isReady)
                return;

            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, Pair(p3, ArgPair(arg1)))));
        }

        private Dictionary<string, object> Pair(string key, object value)
        {
            var d = new Dictionary<string, object>();
            d.Add(key, value);

            return d;
        }

        private Dictionary<string, object> ArgPair(AnalyticArg arg)
        {
            var d = new Dictionary<string, object>();
            d.Add(arg.name, arg.GetValue());

            return d;
        }

        /// <summary>
        /// Both args land at the same level, so two args with the same name make Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, object> ArgPair2(AnalyticArg arg1, AnalyticArg arg2)
        {
            var d = new Dictionary<string, object>();
            d.Add(arg1.name, arg1.GetValue());
            d.Add(arg2.name, arg2.GetValue());

            return d;
        }

        private Dictionary<string, object> ArgPair3(AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
            var d = new Dictionary<string, object>();
            d.Add(arg1.name, arg1.GetValue());
            d.Add(arg2.name, arg2.GetValue());
            d.Add(arg3.name, arg3.GetValue());

            return d;
        }
    }
}
