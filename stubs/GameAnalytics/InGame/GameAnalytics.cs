// Stand-in for the GameAnalytics SDK's GameAnalyticsSDK.GameAnalytics: each event call is written to the log; nothing is sent.
// Compiled into Game (InGame) because GAProgressionStatus lives in the game's copy of GAEnums.cs.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics design: " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics design: " + eventName + " = " + eventValue);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Debug.Log("GameAnalytics progression: " + progressionStatus + " " + progression01);
        }
    }
}
