using System;

namespace DraneTro.Async {
    /// <summary>
    /// Atom.Func: a memoized value. It is computed on the first read and again on the first read
    /// after an atom it read has changed; never before. When its last dependant goes, or it turns
    /// stale with none, it lets go of its sources (and recomputes on the next read), so e.g. a
    /// TimerAtom read only through it stops ticking once no reaction needs it.
    /// </summary>
    internal sealed class ComputedAtom<T> : AtomObserver, IAtom<T> {

        public ComputedAtom(Func<T> func) {
            m_func = func;
            m_signal = new AtomSignal(null, OnInactive, Force);
        }

        public T value {
            get { return Get(); }
        }

        public T Get() {
            m_signal.Track();
            if(!m_valid) {
                Track(() => m_value = m_func());
                m_valid = true;
            }

            return m_value;
        }

        public override void Invalidate() {
            if(!m_valid) {
                return;
            }

            m_valid = false;
            if(m_signal.hasDependants) {
                m_signal.Changed();
            } else {
                ReleaseSources();
            }
        }

        private void Force() {
            m_valid = true;
            Invalidate();
        }

        private void OnInactive() {
            m_valid = false;
            ReleaseSources();
        }

        private readonly Func<T> m_func;
        private readonly AtomSignal m_signal;
        private T m_value;
        private bool m_valid;
    }
}
