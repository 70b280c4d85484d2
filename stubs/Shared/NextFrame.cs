// Stand-in for the SDKs' main-thread callbacks (not a vendor type): the ad and store stand-ins raise
// their events on the game's frames. Post runs an action in the Update of a hidden object kept across
// scene loads, so never inside the call that caused it; actions posted by a running action wait for
// the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stubs
{
    internal sealed class NextFrame : MonoBehaviour
    {
        private static readonly List<Action> s_pending = new List<Action>();
        private static NextFrame s_runner;

        internal static void Post(Action action)
        {
            if (s_runner == null)
            {
                // A runner destroyed with its world (Host.Reset) takes that world's pending actions with it.
                s_pending.Clear();
                var go = new GameObject("Stand-in callbacks");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                s_runner = go.AddComponent<NextFrame>();
            }
            s_pending.Add(action);
        }

        /// <summary>Each action runs; one that throws is logged and the rest still run.</summary>
        private void Update()
        {
            var actions = s_pending.ToArray();
            s_pending.Clear();
            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
