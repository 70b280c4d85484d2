/*
 * Sends a fixed purchase event priced at 0.99 through the Kochava tracker each time SendEvent is
 * called.
 */
using UnityEngine;

public class KochavaDemo : MonoBehaviour {

    public void SendEvent()
    {
        Kochava.Event kEvent = new Kochava.Event(Kochava.EventType.Purchase);
        kEvent.name = "Gold Token";
        kEvent.price = 0.99;
        Kochava.Tracker.SendEvent(kEvent);
    }
}
