// Stand-in for the ChatGui of Photon's chat demo (compiled with the game, since it reads the demo's
// AppSettingsExtensions): shows the chosen channel, and the chat settings it would connect with.
namespace Photon.Chat.Demo
{
    using Photon.Pun;
    using UnityEngine;
    using UnityEngine.UI;

    public class ChatGui : MonoBehaviour
    {
        public Text CurrentChannelText;
        public Text StateText;

        void Start()
        {
            ChatAppSettings settings = PhotonNetwork.PhotonServerSettings.AppSettings.GetChatSettings();
            StateText.text = "chat app id: " + settings.AppIdChat + ", version: " + settings.AppVersion + ", region: " + (settings.FixedRegion ?? "none") + ", protocol: " + settings.Protocol + ", server: " + (settings.Server ?? "none");
        }

        public void ShowChannel(string channelName)
        {
            CurrentChannelText.text = channelName;
        }
    }
}
