namespace AssetBundles
{
    /// <summary>
    /// Whether a bundle is still loading or done.
    /// </summary>
    public enum AssetBundleLoadState
    {
        Loading,
        Completed
    }
}
