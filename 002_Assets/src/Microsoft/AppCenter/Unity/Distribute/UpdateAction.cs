namespace Microsoft.AppCenter.Unity.Distribute
{
    /// <summary>
    /// Explicit 0 and 1 keep the numeric meaning stable if members are reordered.
    /// </summary>
    public enum UpdateAction
    {
        /// <summary>
        /// Represents an action indicating that you are handling the update.
        /// </summary>
        Update = 0,

        /// <summary>
        /// Represents an action indicating that you are postponing the update
        /// such as by asking the user what they would like to do.
        /// </summary>
        Postpone = 1
    }
}
