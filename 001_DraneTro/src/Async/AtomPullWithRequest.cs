using System;

namespace DraneTro.Async {
    /// <summary>
    /// The source of an atom made by Atom.New: a function called on every read and every write
    /// of that atom, with an AtomRequest saying which, and returning the atom's value.
    /// </summary>
    public class AtomPullWithRequest<T> {

        public AtomPullWithRequest(Func<AtomRequest<T>, T> pull) {
            m_pull = pull;
        }

        public T Pull(AtomRequest<T> request) {
            return m_pull(request);
        }

        private readonly Func<AtomRequest<T>, T> m_pull;
    }
}
