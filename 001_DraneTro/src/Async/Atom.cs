using System;

namespace DraneTro.Async {
    /// <summary>
    /// Makes atoms and reactions. A computed atom or reaction depends on exactly the atoms it
    /// read during its last run. Changes propagate synchronously: a Set marks the computed atoms
    /// that read it stale (they recompute on their next read) and re-runs the reactions that read
    /// it, or read a stale computed atom, before the Set returns.
    /// </summary>
    public static class Atom {

        public static IMutableAtom<T> Value<T>(T value) {
            return new ValueAtom<T>(value);
        }

        public static IMutableAtom<T> Value<T>() {
            return new ValueAtom<T>(default(T));
        }

        /// <summary>
        /// A memoized atom: func runs on the first read and on the first read after an atom it
        /// read has changed.
        /// </summary>
        public static IAtom<T> Func<T>(Func<T> func) {
            return new ComputedAtom<T>(func);
        }

        public static IMutableAtom<T> New<T>(AtomPullWithRequest<T> source) {
            return new PullAtom<T>(source);
        }

        public static IMutableAtom<T> New<T>(Func<AtomRequest<T>, T> pull) {
            return New(new AtomPullWithRequest<T>(pull));
        }

        /// <summary>
        /// Memoizes func in the given field (built on first use) and returns its value.
        /// </summary>
        public static T Of<T>(ref IAtom<T> field, Func<T> func) {
            if(field == null) {
                field = Func(func);
            }

            return field.Get();
        }

        /// <summary>
        /// Runs the action now and again each time an atom it read changes (synchronously, see
        /// Atom), until the returned disposable is disposed. A throw on the first run comes out
        /// of this call and the reaction stays subscribed to what was read before the throw; a
        /// throw on a re-run comes out of the Set that caused it.
        /// </summary>
        public static IDisposable RunReaction(Action action) {
            var reaction = new Reaction(action);
            reaction.Run();
            return reaction;
        }

        /// <summary>
        /// Calls the getter and makes the memoized atoms it reads directly recompute, telling
        /// their dependants: for values memoized over state that is not an atom.
        /// </summary>
        public static void ForceUpdate<T>(Func<T> getter) {
            foreach(var source in s_collector.Read(getter)) {
                source.Force();
            }
        }

        private static readonly AtomCollector s_collector = new AtomCollector();
    }
}
