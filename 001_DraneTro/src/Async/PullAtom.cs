using System.Collections.Generic;

namespace DraneTro.Async {
    /// <summary>
    /// Atom.New: each read and write goes through the AtomPullWithRequest, and its result becomes
    /// the cache passed to the next call. Atoms the pull reads become dependencies of whoever
    /// reads this atom; a write that changes the value tells this atom's dependants.
    /// </summary>
    internal sealed class PullAtom<T> : IMutableAtom<T> {

        public PullAtom(AtomPullWithRequest<T> source) {
            m_source = source;
        }

        public T value {
            get { return Get(); }
            set { Set(value); }
        }

        public T Get() {
            m_signal.Track();
            m_cache = m_source.Pull(new AtomRequest<T>(false, default(T), m_hasCache, m_cache));
            m_hasCache = true;
            return m_cache;
        }

        public void Set(T value) {
            var result = m_source.Pull(new AtomRequest<T>(true, value, m_hasCache, m_cache));
            var changed = !m_hasCache || !EqualityComparer<T>.Default.Equals(m_cache, result);
            m_cache = result;
            m_hasCache = true;
            if(changed) {
                m_signal.Changed();
            }
        }

        private readonly AtomPullWithRequest<T> m_source;
        private readonly AtomSignal m_signal = new AtomSignal();
        private T m_cache;
        private bool m_hasCache;
    }
}
