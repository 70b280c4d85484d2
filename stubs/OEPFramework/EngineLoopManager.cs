// Stand-in for OEPFramework's EngineLoopManager: runs the actions registered for a loop id.
using System;
using System.Collections.Generic;

namespace OEPFramework
{
    public static class EngineLoopManager
    {
        private static readonly Dictionary<int, List<Action>> m_loops = new Dictionary<int, List<Action>>();

        public static void Add(int loop, Action action)
        {
            if (action == null) throw new ArgumentNullException("action");

            List<Action> actions;
            if (!m_loops.TryGetValue(loop, out actions))
                m_loops.Add(loop, actions = new List<Action>());
            actions.Add(action);
        }

        public static void Remove(int loop, Action action)
        {
            List<Action> actions;
            if (m_loops.TryGetValue(loop, out actions))
                actions.Remove(action);
        }

        /// <summary>
        /// Runs the loop's actions in order of registration, on a copy, so an action may add or
        /// remove others; added ones run from the next call.
        /// </summary>
        public static void Execute(int loop)
        {
            List<Action> actions;
            if (!m_loops.TryGetValue(loop, out actions)) return;

            foreach (var action in actions.ToArray())
                action();
        }
    }
}
