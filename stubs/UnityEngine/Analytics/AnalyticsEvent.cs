// Stand-in for Unity Analytics' UnityEngine.Analytics.AnalyticsEvent: each event is written to the
// log (Debug.Log) and nothing else.
using System.Collections.Generic;
using Stubs;

namespace UnityEngine.Analytics
{
    public static partial class AnalyticsEvent
    {
        /// <summary>
        /// Returns nothing in this stub, unlike Unity's AnalyticsEvent calls, which return an
        /// AnalyticsResult.
        /// </summary>
        public static void Custom(string eventName, IDictionary<string, object> eventData)
        {
            Debug.Log("UnityAnalytics: " + eventName + " " + LogText.Format(eventData));
        }

        public static void FirstInteraction(string actionId)
        {
            Custom("first_interaction", new Dictionary<string, object> { { "action_id", actionId } });
        }

        public static void LevelStart(string levelName) { Level("level_start", levelName); }
        public static void LevelComplete(string levelName) { Level("level_complete", levelName); }
        public static void LevelFail(string levelName) { Level("level_fail", levelName); }
        public static void LevelQuit(string levelName) { Level("level_quit", levelName); }

        private static void Level(string eventName, string levelName)
        {
            Custom(eventName, new Dictionary<string, object> { { "level_name", levelName } });
        }
    }
}
