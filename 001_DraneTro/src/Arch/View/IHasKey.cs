namespace DraneTro.Arch.View
{
    public interface IHasKey
    {
        Key key { get; }
    }
}
