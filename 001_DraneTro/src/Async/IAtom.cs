namespace DraneTro.Async {
    /// <summary>
    /// A readable value. Reading it (value or Get) inside Atom.Func, a memoized atom or
    /// Atom.RunReaction makes that reader depend on it, so the reader is recomputed or re-run
    /// when it changes.
    /// </summary>
    public interface IAtom<out T> {
        T value { get; }

        T Get();
    }
}
