// Stand-in for Unity's UnityEngine.Events.UnityEventBase: keeps the listeners added from code.
// There are no inspector-wired (persistent) listeners here, so GetPersistentEventCount is 0.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract partial class UnityEventBase
    {
        [NonSerialized] private List<Delegate> m_listeners;

        private List<Delegate> Listeners
        {
            get
            {
                if (m_listeners == null)
                    m_listeners = new List<Delegate>();
                return m_listeners;
            }
        }

        public int GetPersistentEventCount()
        {
            return 0;
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        protected void AddDelegate(Delegate listener)
        {
            if (listener != null)
                Listeners.Add(listener);
        }

        protected void RemoveDelegate(Delegate listener)
        {
            // Removes every registration of that delegate, like Unity.
            Listeners.RemoveAll(l => l.Equals(listener));
        }

        // Listeners as they were when Invoke began: adding or removing during a call
        // takes effect from the next Invoke.
        protected Delegate[] Snapshot()
        {
            return Listeners.ToArray();
        }

        public override string ToString()
        {
            return base.ToString() + " " + GetType().FullName;
        }
    }
}
