// Stand-in for the AppsFlyer SDK's AppsFlyer class: each call is written to the log.
using System.Collections.Generic;
using Stubs;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Debug.Log("AppsFlyer.setAppsFlyerKey " + key);
    }

    public static void setAppID(string appId)
    {
        Debug.Log("AppsFlyer.setAppID " + appId);
    }

    public static void init(string devKey)
    {
        Debug.Log("AppsFlyer.init " + devKey);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer.trackRichEvent " + eventName + " " + LogText.Format(eventValues));
    }
}
