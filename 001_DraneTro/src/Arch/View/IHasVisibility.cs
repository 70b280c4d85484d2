namespace DraneTro.Arch.View
{
    /// <summary>
    /// A collection item that may be left out of its list; collections skip items that are not
    /// visible.
    /// </summary>
    public interface IHasVisibility
    {
        bool visible { get; }
    }
}
