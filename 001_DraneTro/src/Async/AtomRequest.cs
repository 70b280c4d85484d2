namespace DraneTro.Async {
    /// <summary>
    /// What an AtomPullWithRequest is asked: hasValue is set for a write (value is the value
    /// written); cache is the value of the atom's last read or write, if there was one.
    /// </summary>
    public struct AtomRequest<T> {

        public AtomRequest(bool hasValue, T value, bool hasCache, T cache) {
            this.hasValue = hasValue;
            this.value = value;
            this.hasCache = hasCache;
            this.cache = cache;
        }

        public readonly bool hasValue;
        public readonly T value;
        public readonly bool hasCache;
        public readonly T cache;

        /// <summary>
        /// The value written, else the cached value, else defaultValue.
        /// </summary>
        public T GetValueOrDefault(T defaultValue = default(T)) {
            if(hasValue) {
                return value;
            }

            return hasCache ? cache : defaultValue;
        }
    }
}
