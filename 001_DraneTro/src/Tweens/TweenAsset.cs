using UnityEngine;

namespace DraneTro.Tweens
{
    /// <summary>
    /// Tween described as an asset; the injector supplies the scene objects it animates.
    /// </summary>
    public abstract class TweenAsset : ScriptableObject
    {
        public abstract TweenBase CreateTween(ITweenAssetInjector injector);
    }
}
