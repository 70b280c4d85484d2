namespace AssetBundles
{
    /// <summary>
    /// A load that a manager pumps each frame: Update returns true while work remains. By default
    /// the state, progress and error follow IsDone.
    /// </summary>
    public abstract class AssetBundleLoadOperation
    {
        public abstract bool Update();

        public abstract bool IsDone();

        public virtual AssetBundleLoadState state
        {
            get { return IsDone() ? AssetBundleLoadState.Completed : AssetBundleLoadState.Loading; }
        }

        public virtual float progress
        {
            get { return IsDone() ? 1f : 0f; }
        }

        public virtual string error
        {
            get { return null; }
        }
    }
}
