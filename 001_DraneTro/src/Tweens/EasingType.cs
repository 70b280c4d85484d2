namespace DraneTro.Tweens
{
    /// <summary>
    /// Easing curve of a tween.
    /// </summary>
    public enum EasingType
    {
        Linear,
        QuadEaseOut,
        BackEaseOut
    }
}
