// Stand-in for Unity's UnityEngine.Events.UnityEventBase: keeps the persistent listeners read from a prefab and the listeners added from code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract partial class UnityEventBase
    {
        [SerializeField] private PersistentCall[] m_PersistentCalls;

        // Not serialized: a copied event keeps only its persistent listeners.
        [NonSerialized] private List<Delegate> m_listeners;

        public int GetPersistentEventCount()
        {
            return m_PersistentCalls == null ? 0 : m_PersistentCalls.Length;
        }

        /// <summary>
        /// Calls the persistent listeners, which Invoke runs before the ones added from code.
        /// </summary>
        protected void InvokePersistent(Type[] types, params object[] args)
        {
            if (m_PersistentCalls != null)
                foreach (var call in m_PersistentCalls) call.Invoke(types, args);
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
