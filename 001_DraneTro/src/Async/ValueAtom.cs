/*
 * Keeps a value in a field; reads register with the running reader through the AtomSignal, and a
 * Set that stores a different value tells its dependants.
 */
using System.Collections.Generic;

namespace DraneTro.Async {
    /// <summary>
    /// An atom holding a value; setting an equal value changes nothing.
    /// </summary>
    public class ValueAtom<T> : IMutableAtom<T> {

        public ValueAtom(T value) {
            m_value = value;
        }

        public T value {
            get { return Get(); }
            set { Set(value); }
        }

        public T Get() {
            m_signal.Track();
            return m_value;
        }

        public void Set(T value) {
            // Setting 5 over 5 returns here, so no dependant is told.
            if(EqualityComparer<T>.Default.Equals(m_value, value)) {
                return;
            }

            m_value = value;
            m_signal.Changed();
        }

        private readonly AtomSignal m_signal = new AtomSignal();
        private T m_value;
    }
}
