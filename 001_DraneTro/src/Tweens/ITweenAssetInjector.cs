namespace DraneTro.Tweens
{
    public interface ITweenAssetInjector
    {
        /// <summary>
        /// The object registered under the name for type T.
        /// </summary>
        UnityEngine.Object GetInjection<T>(string injectionName) where T : UnityEngine.Object;
    }
}
