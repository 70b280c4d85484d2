// Stand-in part of Google Mobile Ads: the ad events are raised on the game's frames, as the SDK
// raises them on the main thread. Post runs an action in the Update of a hidden object, so never
// inside the call that caused it; actions posted by a running action wait for the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    class AdEvents : MonoBehaviour
    {
        static AdEvents s_runner;
        static readonly List<Action> s_pending = new List<Action>();

        public static void Post(Action action)
        {
            if (s_runner == null)
            {
                // A runner destroyed with its world takes that world's pending events with it.
                s_pending.Clear();
                var go = new GameObject("GoogleMobileAds.Events");
                DontDestroyOnLoad(go);
                s_runner = go.AddComponent<AdEvents>();
            }
            s_pending.Add(action);
        }

        void Update()
        {
            var actions = s_pending.ToArray();
            s_pending.Clear();
            foreach (var action in actions)
            {
                action();
            }
        }
    }
}
