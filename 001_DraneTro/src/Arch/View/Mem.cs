using DraneTro.Async;

namespace DraneTro.Arch.View {
    /// <summary>
    /// A view-model slot: either a fixed value (converted from T) or a memoized atom
    /// (MemImport.Mem). Reading val inside a render reaction makes the render depend on it.
    /// An unset slot reads as default(T).
    /// </summary>
    public struct Mem<T> {

        public Mem(IAtom<T> atom) {
            m_atom = atom;
            m_value = default(T);
        }

        public T val {
            get { return m_atom != null ? m_atom.Get() : m_value; }
        }

        public static implicit operator Mem<T>(T value) {
            var mem = new Mem<T>();
            mem.m_value = value;
            return mem;
        }

        public static implicit operator T(Mem<T> mem) {
            return mem.val;
        }

        private IAtom<T> m_atom;
        private T m_value;
    }
}
