/*
 * Per-player networked component: it removes the camera from copies this client does not own and
 * asks everyone to change scene through a buffered RPC. Only the master client actually loads
 * level 2, and only while gameEnded is still false; ScoreSystem sets that flag when the game is
 * over.
 */
using Photon.Pun;
using UnityEngine;

public class PlayerAccess : MonoBehaviour
{
    public bool isGoalKeeper;
    [SerializeField]
    GameObject cam;
    [SerializeField]
    ScoreSystem scoreSystem;

    PlayerDataBase playerDataBase;

    PhotonView pv;
    public bool gameEnded;
    private void Awake()
    {
        pv = GetComponent<PhotonView>();
    }
    void Start()
    {
        if (pv.IsMine == false)
        {
            Destroy(cam);
        }
    }

    public void ChangeScene()
    {
        if (gameEnded == false)
        {
        // Buffered, so a client joining later also runs it, but the master check inside keeps the
        // load on one machine.
        pv.RPC("RPC_ChangeScene", RpcTarget.AllBuffered);
        }
    }

    [PunRPC]
    void RPC_ChangeScene()
    {

        if (gameEnded == false && PhotonNetwork.IsMasterClient)
        {
            PhotonNetwork.LoadLevel(2);
        }
    }

    public void SetMyScore(bool isGoalKeeper)
    {
    }

    [PunRPC]
    void RPC_SetMyScore(bool isGoalKeeper)
    {
        // Nothing is counted until SetDataHolder has supplied the PlayerDataBase.
        if (playerDataBase != null)
        {
            if (isGoalKeeper)
            {
                playerDataBase.MyScore++;
            }
            else
            {
                playerDataBase.MyScore++;
            }
        }
    }

    public void SetDataHolder(PlayerDataBase _playerDataBase)
    {
        playerDataBase = _playerDataBase;
    }
}
