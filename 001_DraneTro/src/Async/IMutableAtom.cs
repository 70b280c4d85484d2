namespace DraneTro.Async {
    /// <summary>
    /// A writable atom; writing a different value tells the atoms and reactions that read it.
    /// </summary>
    public interface IMutableAtom<T> : IAtom<T> {
        new T value { get; set; }

        void Set(T value);
    }
}
