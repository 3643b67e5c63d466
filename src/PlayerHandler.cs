/*
 * Sets up each player's name tag and country flag on every client. The owner sends two buffered
 * RPCs: one at Start to place names, and one 1.5 seconds later carrying the flag index it saved in
 * PlayerPrefs. Receivers put things in Brain.instance slots, with slot 0 for the local player and
 * slot 1 for the opponent. Brain.instance is read in Start, so it must exist by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class PlayerHandler : MonoBehaviourPunCallbacks
{

    [SerializeField]
    GameObject[] CountryFlags;

    public PhotonView photonView2;
    Brain brain; 

    [SerializeField]
    GameObject tm_PlayerName;
    
    public int flagIndex;
    void Awake()
    {
        photonView2 = GetComponent<PhotonView>();
    }

    // Start is called before the first frame update
    void Start()
    {
        brain =  Brain.instance;
        if(photonView2.IsMine)
        {
            // The flag is sent after a 1.5 second delay.
            StartCoroutine(DelayFlagger());
            photonView2.RPC("RPC_AddPlayer", RpcTarget.AllBuffered);
        }
    }

    IEnumerator DelayFlagger()
    {
        yield return new WaitForSeconds(1.5f);
        callingAddFlag();

    }


    void callingAddFlag()
    {
        if (photonView2.IsMine)
        {
            // Sends this player's own saved flag index, or 0 if none was saved. Each receiver
            // indexes CountryFlags with it, so it must be less than the array length.
            photonView2.RPC("RPC_AddFlag", RpcTarget.AllBuffered, PlayerPrefs.GetInt("FlagIndex", 0));
        }
    }


    [PunRPC]
    void RPC_AddFlag(int index)
    {
        int slot;
        // On the owner's machine the flag goes to slot 0. Every other client shows it in slot 1 as
        // the opponent's.
        if (photonView2.IsMine)
        {
            slot = 0;
        }
        else
        {
            slot = 1;
        }
        Instantiate(CountryFlags[index], brain.FlagPositions[slot]);

    }
    [PunRPC]
    void RPC_AddPlayer()
    {
        if (photonView2.IsMine)
        {
            // The work runs only on the owner's copy, so a buffered replay on another client does
            // nothing. The owner's own nickname goes under playerNames[0], and each other player's
            // goes under playerNames[1].
            foreach (Photon.Realtime.Player player in PhotonNetwork.PlayerList)
            {
                if (player == photonView2.Owner)
                {
                    PlayerName _playerName = Instantiate(tm_PlayerName, brain.playerNames[0].transform).GetComponent<PlayerName>();
                    _playerName.tm_Name.text = player.NickName;
                    continue;
                }
                PlayerName _playerName2 = Instantiate(tm_PlayerName, brain.playerNames[1].transform).GetComponent<PlayerName>();
                _playerName2.tm_Name.text = player.NickName;
            }
        }
    }
}
