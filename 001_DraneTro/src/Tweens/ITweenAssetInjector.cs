namespace DraneTro.Tweens
{
    /// <summary>
    /// Supplies the scene objects a TweenAsset animates.
    /// </summary>
    public interface ITweenAssetInjector
    {
    }
}
