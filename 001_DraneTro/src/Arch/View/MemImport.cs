using System;
using DraneTro.Async;

namespace DraneTro.Arch.View {
    /// <summary>
    /// Builds memoized Mem slots: the source runs on the first read and again on the first read
    /// after an atom it read has changed.
    /// </summary>
    public static class MemImport {

        public static Mem<T> Mem<T>(IAtom<T> source) {
            return new Mem<T>(Atom.Func(source.Get));
        }

        public static Mem<T> Mem<T>(Func<T> source) {
            return new Mem<T>(Atom.Func(source));
        }
    }
}
