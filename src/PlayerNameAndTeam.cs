/*
 * Fills the local and opponent name labels three seconds after Start. The local name comes from
 * PlayerPrefs and the opponent's comes from the Photon player list. The OpponentSetName RPC can
 * also set the opponent's label directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Photon.Pun;

public class PlayerNameAndTeam : MonoBehaviourPun
{

    public static PlayerNameAndTeam instance;

    [SerializeField]
    public TextMeshProUGUI MyNameText;
    [SerializeField]
    public TextMeshProUGUI OpponentNameText;

    [SerializeField]
    PhotonView viewPhoton;

    void Awake()
    {
        // The most recently awakened instance becomes the shared static one.
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SetName());
    }

    IEnumerator SetName()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("waited for coutoutine");
        // Each other player's nickname overwrites the last, so with several others the final one
        // in the list is shown.
        foreach (Photon.Realtime.Player opponent in PhotonNetwork.PlayerListOthers)
        {
            OpponentNameText.text = opponent.NickName;
        }
        // Reads the key that PlayerInput saves the name under, and gives an empty string if none
        // was saved.
        MyNameText.text = PlayerPrefs.GetString("PlayerName");
    }


    [PunRPC]
    void OpponentSetName(string name)
    {
        OpponentNameText.text = name;

    }
    // Update is called once per frame
    void Update()
    {
    }
}
