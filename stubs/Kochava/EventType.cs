// Stand-in for the Kochava SDK's Kochava.EventType: the standard event kinds used.
namespace Kochava
{
    public enum EventType
    {
        Purchase,
        AdView,
    }
}
