using System;

namespace DraneTro.Async {
    /// <summary>
    /// A read-only atom that calls its function on every read; nothing is memoized (wrap it in
    /// Atom.Func or MemImport.Mem for that). Atoms the function reads become dependencies of
    /// whoever reads this atom.
    /// </summary>
    public class AtomPull<T> : IAtom<T> {

        public AtomPull(Func<T> pull) {
            m_pull = pull;
        }

        public T value {
            get { return Get(); }
        }

        public T Get() {
            return m_pull();
        }

        private readonly Func<T> m_pull;
    }
}
