namespace DraneTro.Unity {
    /// <summary>
    /// The button a native alert dialog was closed with.
    /// </summary>
    public enum NativeAlertDialogButton {
        Positive,
        Negative,
        Neutral
    }
}
