// Stand-in for Firebase's Firebase.Analytics.FirebaseAnalytics: each event is written to the log.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("Firebase.LogEvent " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Firebase.LogEvent " + name + " {" + string.Join(", ", parameters.Select(p => p.ToString()).ToArray()) + "}");
        }
    }
}
