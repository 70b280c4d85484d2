using System;
using System.Collections.Generic;

namespace DraneTro.Signals {
    /// <summary>
    /// Ordered handler list: higher priorities run first, equal ones in connection order.
    /// </summary>
    public class Signal : ISignal {

        public void Connect(Action<object[]> handler, int priority = 0) {
            Add(handler, priority, false);
        }

        public void ConnectOnce(Action<object[]> handler, int priority = 0) {
            Add(handler, priority, true);
        }

        public void Disconnect(Action<object[]> handler) {
            m_handlers.RemoveAll(o => o.handler == handler);
        }

        /// <summary>
        /// Handlers run on a copy, so one may connect or disconnect others while it runs.
        /// </summary>
        public void Emit(params object[] args) {
            foreach(var entry in m_handlers.ToArray()) {
                if(entry.once) {
                    m_handlers.Remove(entry);
                }

                entry.handler(args);
            }
        }

        private void Add(Action<object[]> handler, int priority, bool once) {
            var index = m_handlers.FindIndex(o => o.priority < priority);
            var entry = new Entry { handler = handler, priority = priority, once = once };
            if(index < 0) {
                m_handlers.Add(entry);
            } else {
                m_handlers.Insert(index, entry);
            }
        }

        private class Entry {
            public Action<object[]> handler;
            public int priority;
            public bool once;
        }

        private readonly List<Entry> m_handlers = new List<Entry>();
    }
}
