namespace Microsoft.AppCenter.Unity.Analytics
{
    /// <summary>
    /// Flags that indicates how event should be persisted in storage.
    /// </summary>
    [System.Flags]
    public enum Flags
    {
        /// <summary>
        /// Each member is its own bit, and there is no zero member. default(Flags) is 0 and names
        /// neither persistence mode.
        /// </summary>
        PersistenceNormal = 1,

        PersistenceCritical = 2
    }
}
