/*
 * Runs matchmaking for a two-player room: it connects on start and joins a lobby. On request it
 * joins a random room, or creates one when none is free, and it loads the match scene once the
 * room is full. The isConnecting flag carries the player's request across a reconnect, so
 * OnConnectedToMaster joins a room only after FindOpponent has asked for one, and OnLeftRoom
 * clears the flag again. One instance survives scene loads, and later copies destroy themselves in
 * Awake.
 */
using UnityEngine;
using Photon;
using Photon.Pun;
using Photon.Realtime;
using TMPro;

public class MainMenu : MonoBehaviourPunCallbacks
{
    public static MainMenu instance;

    
    [SerializeField] private GameObject i_Loading;
    [SerializeField] private GameObject findOpponentPannel = null;
    [SerializeField] private GameObject WaitingStatusPannel = null;
    [SerializeField] private TextMeshProUGUI WaitingStatusText = null;
    [SerializeField] private GameObject OpponentLeftPannel = null;


    #region Monobehaviour Call Backs

    private bool isConnecting;
    void Awake()
    {
        // Keeps the first MainMenu and discards any copy that a reloaded scene brings along; the
        // frame rate and scene sync lines still run in either case.
        if (instance != null)
            Destroy(this.gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }


        Application.targetFrameRate = 30;
        // With scene sync on, a LoadLevel call by the master client also loads that scene on the
        // other clients in the room.
        PhotonNetwork.AutomaticallySyncScene = true;
    }

    private void Start()
    {
        OpponentLeftPannel.SetActive(false);
        i_Loading.SetActive(true);
        //connect to server
        PhotonNetwork.ConnectUsingSettings();
    }
    #endregion

    #region Public Methods
    public void FindOpponent()
    {
        isConnecting = true;
        findOpponentPannel.SetActive(false);
        WaitingStatusPannel.SetActive(true);

        WaitingStatusText.text = "Searching....";

        // When not connected, this connects again and the join happens later in
        // OnConnectedToMaster.
        if (PhotonNetwork.IsConnected)
        {
            PhotonNetwork.JoinRandomRoom();
        }else{
            PhotonNetwork.ConnectUsingSettings();
            PhotonNetwork.GameVersion = GameVersion;
        }
    } 
    #endregion



    #region Photon CallBackMethods

    private const string GameVersion = "0.1";
    private const int MaxPlayerPerRoom = 2;
    public override void OnConnectedToMaster()
    {
        PhotonNetwork.JoinLobby();
        Debug.Log("Connected To Master");
        i_Loading.SetActive(false);
        // Joins a room only after the player has pressed FindOpponent; the first connect from
        // Start only reaches the lobby.
        if (isConnecting){
            PhotonNetwork.JoinRandomRoom();
        }
           
    }

    public override void OnDisconnected(DisconnectCause cause)
    {
        WaitingStatusPannel.SetActive(false);
        findOpponentPannel.SetActive(true);

        Debug.Log("Disconnected due to: " + cause);
    }

    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        Debug.Log("No client are waitign for an apponent, creating a new room");
        // A null name lets the server generate one, and capping the room at MaxPlayerPerRoom makes
        // its creator the one who waits for the second player.
        PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = MaxPlayerPerRoom });
    }

    public override void OnJoinedRoom()
    {
        Debug.Log("client successfully joined a room");

        int playerCount = PhotonNetwork.CurrentRoom.PlayerCount;
        if (playerCount != MaxPlayerPerRoom)
        {
            WaitingStatusText.text = "waiting for opponent";
            Debug.Log("client is waiting for an oopponent");
        }else{
            WaitingStatusText.text = "Opponent Found";

            Debug.Log("match is ready to begin");
        }
    }

    public override void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
    {
        // Runs on the client already in the room when another joins; at two players the room is
        // closed so no third player is matched, and then the scene is loaded for both.
        if (PhotonNetwork.CurrentRoom.PlayerCount == MaxPlayerPerRoom)
        {
            PhotonNetwork.CurrentRoom.IsOpen = false;
            Debug.Log("Match is ready to begin");
            WaitingStatusText.text = "Opponent Found";

            PhotonNetwork.LoadLevel("Scene_Main"); 
        }
    }

    public override void OnJoinedLobby()
    {
        
        // Entering the lobby loads build index 5, both after the first connect and after each
        // reconnect that passes through OnConnectedToMaster.
        PhotonNetwork.LoadLevel(5);
        Debug.Log("Joined Lobby");
    }

    public override void OnLeftRoom()
    {
        isConnecting = false;
        findOpponentPannel.SetActive(true);
        WaitingStatusPannel.SetActive(false);
    }
#endregion

}
