// Stand-in for Unity's UnityEngine.Events.UnityEventBase: keeps the listeners added from code.
// Nothing is wired in an inspector here, so there are no persistent listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract partial class UnityEventBase
    {
        // Not serialized: a copied event starts with no listeners.
        [NonSerialized] private List<Delegate> m_listeners;

        public int GetPersistentEventCount()
        {
            return 0;
        }

        protected void AddDelegate(Delegate listener)
        {
            if (m_listeners == null)
                m_listeners = new List<Delegate>();
            if (listener != null)
                m_listeners.Add(listener);
        }

        // Removes every registration of that delegate.
        protected void RemoveDelegate(Delegate listener)
        {
            if (m_listeners != null)
                m_listeners.RemoveAll(l => l.Equals(listener));
        }

        // The listeners as they are when Invoke begins: one added or removed during a call counts
        // from the next Invoke.
        protected Delegate[] Snapshot()
        {
            return m_listeners == null ? new Delegate[0] : m_listeners.ToArray();
        }
    }
}
