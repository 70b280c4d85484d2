/*
 * A clickable UI item for one chat channel. SetChannel stores the name and shows it in a child
 * Text, and a click asks the scene's ChatGui to show that channel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChannelSelector : MonoBehaviour, IPointerClickHandler
{
    public string Channel;

    public void SetChannel(string channel)
    {
        this.Channel = channel;
        Text t = gameObject.GetComponentInChildren<Text>();
        t.text = Channel;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ChatGui chatgui = FindObjectOfType<ChatGui>(); // should be attached to the Chat gameobject!
        chatgui.ShowChannel(Channel);
    }
}
