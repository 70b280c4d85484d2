// Stand-in for ChatGui of the Photon Chat demo: the chat panel that shows one channel at a time.
using UnityEngine;

/// <summary>The chat panel; the loopback has no chat channels, so showing one changes nothing.</summary>
public class ChatGui : MonoBehaviour
{
    public void ShowChannel(string channelName)
    {
    }
}
