namespace AssetBundles
{
    public enum AssetBundleLoadState
    {
        Loading,
        Completed
    }
}
