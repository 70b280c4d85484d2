// Stand-in for OEPFramework's EngineLoopManager: GameLoop runs each engine loop from the matching
// Unity message; work posted to a loop runs once, in the order posted, at that loop's next Execute.
using System;
using System.Collections.Generic;

namespace OEPFramework
{
    public static class EngineLoopManager
    {
        private static readonly Dictionary<int, List<Action>> s_posted = new Dictionary<int, List<Action>>();

        /// <summary>
        /// Queues the action for the loop's next Execute; an action posted while the loop runs
        /// waits for the Execute after.
        /// </summary>
        public static void Post(int loop, Action action)
        {
            List<Action> actions;
            if (!s_posted.TryGetValue(loop, out actions))
                s_posted.Add(loop, actions = new List<Action>());
            actions.Add(action);
        }

        /// <summary>
        /// Runs what was posted to the loop before this call. An action that throws is logged
        /// and the rest still run.
        /// </summary>
        public static void Execute(int loop)
        {
            List<Action> actions;
            if (!s_posted.TryGetValue(loop, out actions) || actions.Count == 0)
                return;

            s_posted[loop] = new List<Action>();
            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
        }
    }
}
