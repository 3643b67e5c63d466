/*
 * Persists across scenes as the record of one player's match: quiz flags, totals per role, and the
 * MyScore and OpponentScore pair that decides the winner. On each scene load it spawns the
 * networked player object for that scene: the quiz Player in build indexes 2 and 4, a kicker or
 * goalkeeper in 3, and a return to the menu elsewhere. GameBrain's score setters forward goals
 * here. When this client's MyScore reaches maxScoreToWin, RPCs show the end screen on all clients.
 * Leaving the room loads build index 5.
 */
using System.Collections.Generic;
using System.Collections;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDataBase : MonoBehaviourPunCallbacks
{
    public static PlayerDataBase instance;
    [Header("Components")]
    [SerializeField] GameObject MainMenuCanves;
    [SerializeField] GameObject ConnectMenu;
    [SerializeField] GameObject FindOpponentMenu;
    [SerializeField] GameObject waitingPanel,findOpponentPanel;
    [SerializeField] GameObject PlayerLeftCanvas;

    PhotonView pv;


    [Header("Variables")]
    public List<int> attempted = new List<int>();

    public bool isLost;
    public bool resultKick;


    public int maxScoreToWin;


    [Header("FootBall Scores/ Not Editable")]
    public int KickerScore;
    public int KeeperScore;
    public int RoundPlaying;

    public int MyScore;
    public int OpponentScore;
    [SerializeField] GameObject playerInstance;


    private void Awake()
    {
        // Unlike MainMenu, the newest copy wins: the older instance is destroyed, so state carried
        // over from a previous match is dropped.
        if( instance != null && instance != this)
        {
            Destroy(instance.gameObject); 
        } 

        DontDestroyOnLoad(this.gameObject);

        instance = this;
    }

    void Start()
    {
        setScoreBoth();
    }

    public void setScoreBoth(){
        // Only the owning client sends, and each receiving client formats the score from its own
        // copy's fields.
        if(pv.IsMine)
            pv.RPC("RPC_setScoreBoth",RpcTarget.All);
    }
    [PunRPC]
    void RPC_setScoreBoth(){
        GameBrain.instance.SetScore(MyScore.ToString() + " - " + OpponentScore.ToString());
    }

    #region Level Initializing


    public int flagID;

    void OnSceneLoaded(Scene scene,LoadSceneMode loadSceneMode){
        MainMenuCanves.SetActive(false);

        // Loading build index 4 spawns the quiz Player and, on the master, starts the first
        // question 0.3 seconds later; index 2 spawns the Player without that start.
        if(scene.buildIndex == 2 || scene.buildIndex == 4){
            
            if(!Brain.instance.gameObject.activeSelf){
                Brain.instance.gameObject.SetActive(true);
                Brain.instance.QuestionLoadingBack(true);
                Brain.instance.SetResultText(false,"");
            }

            if(playerInstance == null ){

            playerInstance = PhotonNetwork.Instantiate("Player",Vector3.zero,Quaternion.identity,0);
            PlayerData playerData = playerInstance.GetComponent<PlayerData>();

            PlayerHandler playerHandler = playerInstance.GetComponent<PlayerHandler>();
            playerHandler.flagIndex = flagID;

            Debug.Log("Spawned One Instance");
            playerData.AssignPD(this);
            if(PhotonNetwork.IsMasterClient && scene.buildIndex == 4){
                // After 0.3 seconds SetResult sends RPC_SetProceedButton to every client, which
                // asks QuizeHandler for the next question and resets Brain.
                StartCoroutine(SetDelayInQuestionStart());
            }

            }

            
        }else if(scene.buildIndex == 3){
            MainMenuCanves.SetActive(false);

            // Order matters here: the stored totals are copied into the new scene's GameBrain
            // before the round counter advances, and this relies on that GameBrain having already
            // run Awake.
            SyncScore();
            GameBrain.instance.SetCurrentRound();


            RoundPlaying++; 


            if(playerInstance == null ){

                // From round 13 on no new player object is spawned, though GameBrain still
                // receives its playerDataBase link.
                if(RoundPlaying <= 12)
                {
                    // resultKick comes from RPC_AddResultsToPlayerDataBase in the quiz: true
                    // spawns the kicker at kicker_Pos, false the goalkeeper at keeper_Pos.
                    if(resultKick){
                        playerInstance = PhotonNetwork.Instantiate("Player Pennelty Kicker", GameBrain.instance.kicker_Pos.position, GameBrain.instance.kicker_Pos.rotation, 0);
                        playerInstance.GetComponent<PlayerAccess>().SetDataHolder(this);
                    }else{
                        playerInstance = PhotonNetwork.Instantiate("Goal Keeper",GameBrain.instance.keeper_Pos.position,GameBrain.instance.keeper_Pos.rotation,0);
                        playerInstance.GetComponent<PlayerAccess>().SetDataHolder(this);
                    }
                    Debug.Log("Spawned One Instance");
                }

                // GameBrain needs this link to forward goals through AddKicker and AddKeeper;
                // until it is set, those forwards are skipped.
                GameBrain.instance.playerDataBase = this;
            }

        }else{
            // Any other scene counts as a return to the menu, and the canvas check makes the reset
            // run only when the menu was hidden.
            if(!MainMenuCanves.activeSelf){
                ResetScores();
                MainMenuCanves.SetActive(true);
                ConnectMenu.SetActive(true);
                waitingPanel.SetActive(false);
                findOpponentPanel.SetActive(false);
            }
            
        }
    }
    public override void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
    {
        MainMenuCanves.SetActive(true);
        StartCoroutine(playerLeftPAnnelActiveDelay());
    }
    IEnumerator playerLeftPAnnelActiveDelay(){
                Debug.Log("Player LEft The room");
                PlayerLeftCanvas.SetActive(true);
                // The notice stays up for five seconds; leaving then fires OnLeftRoom, which loads
                // scene 5, whose new PlayerDataBase replaces this one.
                yield return new WaitForSeconds(5);
                PlayerLeftCanvas.SetActive(false);
                PhotonNetwork.LeaveRoom();
    }

    IEnumerator SetDelayInQuestionStart(){
        yield return new WaitForSeconds(0.3f);
        playerInstance.GetComponent<PlayerData>().SetResult();
    }

    /// <summary>
    /// Value1 , Value2 [KeeperScore, Kicker Score]
    /// </summary>
    /// <param name="sc_Keeper">Keeper Scores</param>
    /// <param name="sc_Kicker">Kicker Scores</param>
    public void SetScoresForPlayers(int sc_Keeper, int sc_Kicker){
        KeeperScore +=sc_Keeper;
        KickerScore +=sc_Kicker;
    }
    void SyncScore(){
        GameBrain.instance.KickerScore = KickerScore;
        GameBrain.instance.GoalKeeperScore = KeeperScore;
    }

    public void CheckWinner(){
        bool result = false;

        // A total for either role reaching maxScoreToWin counts; with maxScoreToWin 3 and
        // KickerScore 3, the winner RPC is sent even if KeeperScore is 0.
        result = KickerScore >= maxScoreToWin || KeeperScore >= maxScoreToWin;
        if(result){
            pv.RPC("RPC_SetWinner",RpcTarget.All, pv.Owner.NickName);
        }
    }
    [PunRPC]
    void RPC_SetWinner(string winnerName){
    }

    #endregion

    public override void OnEnable()
    {
        base.OnEnable();
        // pv is fetched here so it is set before Start calls setScoreBoth, and the sceneLoaded
        // hook is removed again in OnDisable.
        pv = GetComponent<PhotonView>(); 
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    public override void OnDisable()
    {
        base.OnDisable();
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// A kicker goal is the opponent's point when this client plays the goalkeeper, and its own
    /// point otherwise; with maxScoreToWin 3 and MyScore 2 as kicker, the goal makes 3 and sends
    /// the win RPC with this client's nickname.
    /// </summary>
    public void AddKicker(){
        KickerScore++;
        
            if(playerInstance.GetComponent<PlayerAccess>().isGoalKeeper){
                OpponentScore++;
            }else{
                MyScore++;
                if(MyScore >= maxScoreToWin){
                    pv.RPC("RPC_AddKicker", RpcTarget.All, PhotonNetwork.NickName);
                }
            }
        
        setScoreBoth();
    }
    /// <summary>
    /// Runs on every client, but only the client that owns this view forwards, so the end-screen
    /// RPC goes out once per sender.
    /// </summary>
    [PunRPC]
    void RPC_AddKicker(string winnerName){
        // The winner's client sends its own name; the master passes it on to everyone.
        if(pv.IsMine){
            pv.RPC("RPC_SetGameBrainChecksForWin",RpcTarget.All, winnerName);
        }
    }


    
    public void AddKeeper(){
        KeeperScore++;
            
            // Mirrors AddKicker: a save scores for this client only when it plays the goalkeeper,
            // and the win still goes through RPC_AddKicker.
            if(playerInstance.GetComponent<PlayerAccess>().isGoalKeeper){
               MyScore++;
               if(MyScore >= maxScoreToWin){
                    pv.RPC("RPC_AddKicker", RpcTarget.All, PhotonNetwork.NickName);
               }
            }else{
               OpponentScore++;
            }
        
        setScoreBoth();
    }
    [PunRPC]
    void RPC_AddKeeper(){
        if(pv.IsMine){
            pv.RPC("RPC_SetGameBrainChecksForWin",RpcTarget.All, PhotonNetwork.NickName);
        }
    }


    [PunRPC]
    void RPC_SetGameBrainChecksForWin(string winnerName){
            // Setting timecounter stops GameBrain's IE_Timer loop, and each client shows its own
            // copy's scores on the end panel.
            GameBrain.instance.GameEnded = true;
            GameBrain.instance.SetGameEnded_Screen();
            GameBrain.instance.SetGameEndWinnerScreen(winnerName);

            GameBrain.instance.timecounter = true;
            if(pv.IsMine){
                GameBrain.instance.Set_ScoresEnd(MyScore.ToString(),OpponentScore.ToString());


            }else{
                GameBrain.instance.Set_ScoresEnd(MyScore.ToString(),OpponentScore.ToString());
            }

    }
    public void Leave(){
        PhotonNetwork.LeaveRoom();
    }

    public override void OnLeftRoom()
    {
        base.OnLeftRoom();

        // Leaving always lands on build index 5, which falls into the menu branch of
        // OnSceneLoaded.
        PhotonNetwork.LoadLevel(5);  
    }

    public void ResetScores(){
        attempted.Clear();
        KickerScore = 0;
        KeeperScore = 0;

        MyScore= 0;
        OpponentScore =0;
        isLost =false;
        resultKick = false;
             // -- Clear The Scores 
    }

    public void ShowRoundScores(){
            GameBrain.instance.Set_YourScore_Text(MyScore.ToString());
            GameBrain.instance.Set_Opponent_Text(OpponentScore.ToString());
    }


    [PunRPC]
    void RPC_ShowRoundScores(){

            if(pv.IsMine){
                pv.RPC("RPC_ScoreNext", RpcTarget.All, MyScore.ToString());
            }else{
                pv.RPC("RPC_ScoreNext",RpcTarget.All, MyScore.ToString());
            }
    } 
}
