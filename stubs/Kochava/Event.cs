// Stand-in for the Kochava SDK's Kochava.Event: a standard event and the fields the game fills.
namespace Kochava
{
    public class Event
    {
        public readonly EventType type;
        public string name;
        public double price;
        public string adNetworkName;
        public string adType;
        public string adPlacement;

        public Event(EventType type)
        {
            this.type = type;
        }
    }
}
