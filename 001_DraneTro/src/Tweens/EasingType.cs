namespace DraneTro.Tweens
{
    public enum EasingType
    {
        Linear,
        QuadEaseIn,
        QuadEaseOut,
        QuadEaseInOut,
        BackEaseIn,
        BackEaseOut
    }
}
