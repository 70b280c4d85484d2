namespace DraneTro.Tweens
{
    public enum EasingType
    {
        Linear,
        QuadEaseOut,
        BackEaseOut
    }
}
