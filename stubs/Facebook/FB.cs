// Stand-in for the Facebook SDK's Facebook.Unity.FB: Init succeeds at once, the player is never
// logged in and a login reports cancelled; each call is written to the log.
using System;
using System.Collections.Generic;
using Stubs;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return false; } }

        /// <summary>
        /// onHideUnity is never called in this stub, unlike the Facebook SDK, which calls it when
        /// its own dialogs take over or release the screen.
        /// </summary>
        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            Debug.Log("FB.Init");
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            Debug.Log("FB.LogInWithReadPermissions " + string.Join(",", permissions) + ": cancelled");
            if (callback != null) callback(new CancelledLoginResult());
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log(string.Format("FB.LogAppEvent {0} {1} {2}", logEvent, valueToSum, Format(parameters)));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log(string.Format("FB.LogPurchase {0} {1} {2}", logPurchase, currency, Format(parameters)));
        }

        static string Format(Dictionary<string, object> parameters)
        {
            return parameters == null ? "{}" : LogText.Format(parameters);
        }

        class CancelledLoginResult : ILoginResult
        {
            public bool Cancelled { get { return true; } }
        }
    }
}
