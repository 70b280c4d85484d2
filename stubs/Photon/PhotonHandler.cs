// Stand-in for PUN 2's PhotonHandler: the hidden object whose Update dispatches the client's queued callbacks and events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Runs what was queued before this frame, while PhotonNetwork.IsMessageQueueRunning.</summary>
    internal sealed class PhotonHandler : MonoBehaviour
    {
        private static readonly List<Action> s_queue = new List<Action>();

        internal static void Post(Action action) { s_queue.Add(action); }

        internal static void Clear() { s_queue.Clear(); }

        private void Update()
        {
            var count = s_queue.Count;
            for (var i = 0; i < count && PhotonNetwork.QueueRunning; i++)
            {
                var action = s_queue[0];
                s_queue.RemoveAt(0);
                action();
            }
        }
    }
}
