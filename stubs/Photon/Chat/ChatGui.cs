// Stand-in for ChatGui of the Photon Chat demo: the chat panel that shows one channel at a time.
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows the selected channel's name in its title.</summary>
public class ChatGui : MonoBehaviour
{
    public Text CurrentChannelText;

    public string selectedChannelName { get; private set; }

    public void ShowChannel(string channelName)
    {
        if (string.IsNullOrEmpty(channelName)) return;
        selectedChannelName = channelName;
        if (CurrentChannelText != null) CurrentChannelText.text = channelName;
    }
}
