namespace Photon.Chat.Demo
{
    using UnityEngine;
    using UnityEngine.UI;

#if UNITY_EDITOR
    using UnityEditor;
#endif

    using Photon.Pun;


    /// <summary>This Monobehaviour is only meant for the demo scene.</summary>
    /// <remarks>
    /// Without a valid Chat App Id, the Chat component is useless.
    /// This script can check the provided Chat App Id and provides troubleshooting hints and support per Inspector.
    /// </remarks>
    [ExecuteInEditMode]
    public class ChatAppIdCheckerUI : MonoBehaviour
    {
        public Text Description;

        public void Update()
        {
            if (string.IsNullOrEmpty(PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat))
            {
                if (this.Description != null)
                {
                    this.Description.text = "<Color=Red>WARNING:</Color>\nPlease setup a Chat AppId in the PhotonServerSettings file.";
                }
            }
            else
            {
                if (this.Description != null)
                {
                    this.Description.text = string.Empty;
                }
            }
        }
    }
}
