/*
 * Shows a chat channel name on a clickable UI element and, on a pointer click, asks the scene's
 * ChatGui to display that channel.
 */
namespace Photon.Chat.Demo
{
    using Photon.Pun;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    
    public class ChannelSelector : MonoBehaviour, IPointerClickHandler
    {
        public string Channel;

        public void SetChannel(string channel)
        {
            this.Channel = channel;
            this.GetComponentInChildren<Text>().text = this.Channel;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // ChatGui is looked up on every click instead of being cached.
            FindObjectOfType<ChatGui>().ShowChannel(this.Channel);
        }
    }
}
