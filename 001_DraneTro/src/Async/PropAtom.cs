using System;
using System.Collections.Generic;

namespace DraneTro.Async {
    /// <summary>
    /// An atom over a property: reads go to the getter, writes to the setter. OnActive runs when
    /// the first computed atom or reaction starts depending on it, OnInactive when the last one
    /// stops, so a subclass can run its source (e.g. a timer) only while someone listens.
    /// </summary>
    public abstract class PropAtom<T> : IMutableAtom<T> {

        protected PropAtom(Func<T> getter, Action<T> setter) {
            m_getter = getter;
            m_setter = setter;
            m_signal = new AtomSignal(() => OnActive(), () => OnInactive());
        }

        public T value {
            get { return Get(); }
            set { Set(value); }
        }

        public T Get() {
            m_signal.Track();
            return m_getter();
        }

        public void Set(T value) {
            if(EqualityComparer<T>.Default.Equals(m_getter(), value)) {
                return;
            }

            m_setter(value);
            m_signal.Changed();
        }

        protected virtual void OnActive() {
        }

        protected virtual void OnInactive() {
        }

        private readonly Func<T> m_getter;
        private readonly Action<T> m_setter;
        private readonly AtomSignal m_signal;
    }
}
