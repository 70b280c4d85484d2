using System.Collections.Generic;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Runs tweens on the frame clock (Engine.update, Time.deltaTime), each tied to a game object:
    /// it keeps running while the object is inactive and is cancelled when the object is
    /// destroyed.
    /// </summary>
    public static class TweenExtensions
    {
        private sealed class Entry
        {
            public GameObject gameObject;
            public TweenBase tween;
        }

        private static readonly List<Entry> s_running = new List<Entry>();
        private static bool s_connected;

        /// <summary>
        /// Starts the tween from its beginning; a tween already running goes on as it is unless
        /// the mode is CANCEL_AND_RESTART.
        /// </summary>
        public static void StartTween(this GameObject gameObject, TweenBase tween, TweenStartMode mode = TweenStartMode.NONE)
        {
            // Reading the signal also brings up the Engine object that emits it.
            var update = Engine.update;
            if (!s_connected)
            {
                update.Connect(OnUpdate);
                s_connected = true;
            }

            if (mode != TweenStartMode.NONE)
            {
                foreach (var entry in s_running.ToArray())
                {
                    if (entry.gameObject == gameObject && entry.tween != tween)
                        entry.tween.Cancel();
                }
            }

            var index = s_running.FindIndex(o => o.tween == tween);
            if (index >= 0 && tween.isRunning && mode != TweenStartMode.CANCEL_AND_RESTART)
                return;

            // The entry is updated in place, so OnUpdate's snapshot still holds the listed one.
            if (index >= 0)
                s_running[index].gameObject = gameObject;
            else
                s_running.Add(new Entry { gameObject = gameObject, tween = tween });

            tween.Start();
        }

        /// <summary>
        /// Completes when the tween reaches its end; a cancelled tween's future never completes.
        /// </summary>
        public static Future StartTweenAsFuture(this GameObject gameObject, TweenBase tween)
        {
            var completer = new Completer();
            tween.finished += completer.Complete;
            gameObject.StartTween(tween);
            return completer.future;
        }

        /// <summary>
        /// The tween held in slot is cancelled and replaced by this one.
        /// </summary>
        public static Future StartTweenAsFuture(this GameObject gameObject, TweenBase tween, ref TweenBase slot)
        {
            if (slot != null && slot != tween)
                slot.Cancel();
            slot = tween;
            return gameObject.StartTweenAsFuture(tween);
        }

        private static void OnUpdate(object[] args)
        {
            var deltaTime = Time.deltaTime;
            foreach (var entry in s_running.ToArray())
            {
                if (entry.tween.isRunning && entry.gameObject == null)
                    entry.tween.Cancel();

                var time = deltaTime;
                if (entry.tween.Update(ref time))
                    s_running.Remove(entry);
            }
        }
    }
}
