using System;
using System.Collections.Generic;

namespace DraneTro.Async {
    /// <summary>
    /// The dependants of one atom: the computed atoms and reactions that read it last time they
    /// ran. Calls onActive when the first dependant comes and onInactive when the last one goes.
    /// </summary>
    internal sealed class AtomSignal {

        public AtomSignal(Action onActive = null, Action onInactive = null, Action onForce = null) {
            m_onActive = onActive;
            m_onInactive = onInactive;
            m_onForce = onForce;
        }

        public bool hasDependants {
            get { return m_dependants.Count > 0; }
        }

        /// <summary>
        /// Records a read by the atom or reaction that is running now, if any.
        /// </summary>
        public void Track() {
            var reader = AtomObserver.current;
            if(reader != null) {
                reader.Read(this);
            }
        }

        /// <summary>
        /// Tells every dependant that the value may have changed. Reactions that become due run
        /// when the outermost change ends, before this call returns.
        /// </summary>
        public void Changed() {
            AtomObserver.BeginBatch();
            try {
                foreach(var dependant in m_dependants.ToArray()) {
                    dependant.Invalidate();
                }
            } finally {
                AtomObserver.EndBatch();
            }
        }

        /// <summary>
        /// Makes the atom drop anything it has memoized (Atom.ForceUpdate), then tells dependants.
        /// </summary>
        public void Force() {
            if(m_onForce != null) {
                m_onForce();
            } else {
                Changed();
            }
        }

        public void Add(AtomObserver dependant) {
            m_dependants.Add(dependant);
            if(m_dependants.Count == 1 && m_onActive != null) {
                m_onActive();
            }
        }

        public void Remove(AtomObserver dependant) {
            if(m_dependants.Remove(dependant) && m_dependants.Count == 0 && m_onInactive != null) {
                m_onInactive();
            }
        }

        private readonly List<AtomObserver> m_dependants = new List<AtomObserver>();
        private readonly Action m_onActive;
        private readonly Action m_onInactive;
        private readonly Action m_onForce;
    }
}
