namespace DraneTro.Arch.View
{
    /// <summary>
    /// Model with the key that picks its view.
    /// </summary>
    public interface IHasKey
    {
        Key key { get; }
    }
}
