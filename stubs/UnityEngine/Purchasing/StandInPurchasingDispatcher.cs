// Part of the stand-in store behind Unity IAP (not a Unity type): runs store callbacks on the next
// frame from a hidden object kept across scene loads.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal sealed class StandInPurchasingDispatcher : MonoBehaviour
    {
        private static readonly List<Action> s_queue = new List<Action>();
        private static StandInPurchasingDispatcher s_instance;

        internal static void Post(Action action)
        {
            s_queue.Add(action);
            if (s_instance == null)
            {
                var go = new GameObject("UnityPurchasing (stand-in)");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<StandInPurchasingDispatcher>();
            }
        }

        internal static void Clear()
        {
            s_queue.Clear();
        }

        private void Update()
        {
            var actions = s_queue.ToArray();
            s_queue.Clear();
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
