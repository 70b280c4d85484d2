// Stand-in for the Kochava SDK's Kochava.Tracker: each event sent is written to the log.
using UnityEngine;

namespace Kochava
{
    public static class Tracker
    {
        public static void SendEvent(Event kochavaEvent)
        {
            Debug.Log(string.Format("Kochava.SendEvent {0} name={1} price={2} adNetworkName={3} adType={4} adPlacement={5}",
                kochavaEvent.type, kochavaEvent.name, kochavaEvent.price, kochavaEvent.adNetworkName, kochavaEvent.adType, kochavaEvent.adPlacement));
        }
    }
}
