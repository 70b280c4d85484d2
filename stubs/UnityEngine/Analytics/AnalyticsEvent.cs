// Stand-in for Unity Analytics' UnityEngine.Analytics.AnalyticsEvent: each event is written to the
// log (Debug.Log) and nothing else.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0,
        NotInitialized = 1,
        AnalyticsDisabled = 2,
        TooManyItems = 3,
        SizeLimitReached = 4,
        TooManyRequests = 5,
        InvalidData = 6,
        UnsupportedPlatform = 7
    }

    public static partial class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null)
        {
            return Send(eventName, eventData);
        }

        public static AnalyticsResult FirstInteraction(string actionId = null, IDictionary<string, object> eventData = null)
        {
            return Send("first_interaction", With(eventData, "action_id", actionId));
        }

        public static AnalyticsResult LevelStart(string levelName, IDictionary<string, object> eventData = null)
        {
            return Send("level_start", With(eventData, "level_name", levelName));
        }

        public static AnalyticsResult LevelComplete(string levelName, IDictionary<string, object> eventData = null)
        {
            return Send("level_complete", With(eventData, "level_name", levelName));
        }

        public static AnalyticsResult LevelFail(string levelName, IDictionary<string, object> eventData = null)
        {
            return Send("level_fail", With(eventData, "level_name", levelName));
        }

        public static AnalyticsResult LevelQuit(string levelName, IDictionary<string, object> eventData = null)
        {
            return Send("level_quit", With(eventData, "level_name", levelName));
        }

        private static IDictionary<string, object> With(IDictionary<string, object> eventData, string key, object value)
        {
            var data = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
            if (value != null)
                data[key] = value;
            return data;
        }

        private static AnalyticsResult Send(string eventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(eventName))
                return AnalyticsResult.InvalidData;
            var args = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Debug.Log("UnityAnalytics: " + eventName + " {" + args + "}");
            return AnalyticsResult.Ok;
        }
    }
}
