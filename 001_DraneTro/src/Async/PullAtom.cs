using System.Collections.Generic;

namespace DraneTro.Async {
    /// <summary>
    /// Atom.New: reads and writes go through the AtomPullWithRequest, and its result becomes the
    /// cache passed to the next call. A read returns the cache until an atom the pull read has
    /// changed; a write that changes the value tells this atom's dependants.
    /// </summary>
    internal sealed class PullAtom<T> : AtomObserver, IMutableAtom<T> {

        public PullAtom(AtomPullWithRequest<T> source) {
            m_source = source;
        }

        public T value {
            get { return Get(); }
            set { Set(value); }
        }

        public T Get() {
            m_signal.Track();
            if(!m_valid) {
                Pull(false, default(T));
            }

            return m_cache;
        }

        public void Set(T value) {
            var hadCache = m_hasCache;
            var old = m_cache;
            Pull(true, value);
            if(!hadCache || !EqualityComparer<T>.Default.Equals(old, m_cache)) {
                m_signal.Changed();
            }
        }

        public override void Invalidate() {
            if(!m_valid) {
                return;
            }

            m_valid = false;
            m_signal.Changed();
        }

        private void Pull(bool hasValue, T value) {
            Track(() => m_cache = m_source.Pull(new AtomRequest<T>(hasValue, value, m_hasCache, m_cache)));
            m_hasCache = true;
            m_valid = true;
        }

        private readonly AtomPullWithRequest<T> m_source;
        private readonly AtomSignal m_signal = new AtomSignal();
        private T m_cache;
        private bool m_hasCache;
        private bool m_valid;
    }
}
