/*
 * Keeps each player's quiz answer in step across clients, and the master client decides whether
 * the round goes on or moves to the penalty scene. An answer travels as a buffered RPC to every
 * copy of that player. The owner then asks everyone to check, and only the master sends the result
 * RPC, which compares a_Current across all objects tagged Player. Matching answers bring up the
 * next question through the master's Brain button. Differing answers show the final results, and
 * after five seconds the master loads build index 3.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using System.Collections;
using Photon.Realtime;

public class PlayerData : MonoBehaviour
{
    
    public List<int> attempted = new List<int>();

    public static PlayerData instance;
    [Header(" Components ")]
    PhotonView pv;
    PlayerHandler playerHandler;
    public PlayerDataBase playerDataBase;
    [Header(" Variables ")]
    [SerializeField] private int q_Answered;
    [Header(" Variables ")]
    [SerializeField] private int q_Failed;




    /// <summary>
    /// a_Current is the latest answer and a_Answered marks that an answer has arrived;
    /// RPC_ResetAnswers clears both on every client.
    /// </summary>
    public bool a_Current  = false;
    public bool a_Answered = false;
    bool q_MasterAnswers = false;


    private void Awake()
    {
        instance = this;
        pv = GetComponent<PhotonView>();
    }
    void Start()
    {
        PhotonNetwork.AutomaticallySyncScene = true;
    }


    void Update()
    {
        if(!pv.IsMine)
            return;

        if(Input.GetKeyDown(KeyCode.F)){
            if(a_Current)
                SetMyAnswer(false);
            else 
                SetMyAnswer(true);
        }
    }

    public void SetMyAnswer(bool value){
        if(pv.IsMine){
            // AllBuffered keeps the call for clients who join later, so their copy of this player
            // starts with the same answer.
            pv.RPC("RPC_SetMyAnswer", RpcTarget.AllBuffered, value);
            Debug.Log("Setting The Answer " + value);
        }
    }
    [PunRPC]
    void RPC_SetMyAnswer(bool value){
        a_Current = value;

        if(playerDataBase != null){
            playerDataBase.isLost = value;
            Debug.Log(value + "Is List?");
        }

        a_Answered = true;
        
        // Every copy runs this, but Master_CheckAnswer only sends from the owner's copy, so the
        // check is requested once per answer.
        Master_CheckAnswer();
        
        if(!pv.IsMine){

        Brain.instance.SetFinishText(true);
        }
    }

    public void ResetAnswers(){
        if(pv.IsMine)
        pv.RPC("RPC_ResetAnswers", RpcTarget.All);
    }
    [PunRPC]
    void RPC_ResetAnswers(){
        a_Current = false;
        a_Answered = false;
    }
    void Master_CheckAnswer(){
        if(pv.IsMine)
            pv.RPC("RPC_Master_CheckAnswer",RpcTarget.All);
    }

    [PunRPC]
    void RPC_Master_CheckAnswer(){
        // Only the master forwards, so RPC_SetResult runs once on every client for each answer,
        // whoever gave it.
        if(PhotonNetwork.IsMasterClient){
            pv.RPC("RPC_SetResult", RpcTarget.All);
        }

    }

    public void SetResult(){
        if(PhotonNetwork.IsMasterClient)
            pv.RPC("RPC_SetProceedButton",RpcTarget.All);
    }

    [PunRPC]
    void RPC_SetResult(){
        
        // The result is decided only when Answered holds; otherwise this call does nothing and the
        // check after the next answer tries again.
        if(Answered()){
            // Answers true and true take this branch and false and false the next one; true with
            // false falls through to the final-results branch.
            if(Result()){
                if(PhotonNetwork.IsMasterClient){
                    Brain.instance.ButtonProceed(true);
                }

                Debug.Log("Next Question IN Que");
            }else if(FalseResult()) {
                if(PhotonNetwork.IsMasterClient)
                    Brain.instance.ButtonProceed(true);

                Debug.Log("Next Question IN Que");
            }else{
                Brain.instance.PassThroughFinelResults();
                if(PhotonNetwork.IsMasterClient){
                    // Only the master starts the delayed load, since LoadLevel on the master also
                    // moves the other clients.
                    StartCoroutine(GameRoundDelay());
                }
            } 
        }
    }
    public void LoadFootBallScene(){
        if(PhotonNetwork.IsMasterClient)
        pv.RPC("RPC_LoadFootBallScene",RpcTarget.All);
    }
    [PunRPC]
    public void RPC_LoadFootBallScene(){
                Brain.instance.PassThroughFinelResults();

                StartCoroutine(GameRoundDelay());
    }

    public void ShowResultText(){
        if(pv.IsMine){
            if(a_Current){
                Brain.instance.SetResultText(true,"You Won\nReady To Kick");
                // The owner's own answer picks the role: true sets resultKick, which
                // PlayerDataBase reads in scene 3 to spawn the kicker instead of the goalkeeper.
                pv.RPC("RPC_AddResultsToPlayerDataBase",RpcTarget.All, true);
            }else{
                Brain.instance.SetResultText(true,"You Lost\nReady To Block The Goal");
                pv.RPC("RPC_AddResultsToPlayerDataBase",RpcTarget.All, false);
            }
        }
        Debug.Log("Setting Up The Screen");
    }
    [PunRPC]
    void RPC_AddResultsToPlayerDataBase(bool _Value){
        if(playerDataBase != null){
            playerDataBase.resultKick = _Value;
        }
    }

    IEnumerator GameRoundDelay(){
        yield return new WaitForSeconds(5);
        if(PhotonNetwork.IsMasterClient){
            
            PhotonNetwork.LoadLevel(3);
            Debug.Log("Loading Level 2");
        }
        
    } 
    



    [PunRPC]
    void RPC_SetProceedButton(){
        GetComponent<QuizeHandler>().SetNextQuestion();
        Brain.instance.Resetter();
    }

    


    private void Master_AnswerNext(bool value){
        if(value){
            GetComponent<QuizeHandler>().SetNextQuestion();
            Debug.Log("Draw Between Player");
        }else{
            PhotonNetwork.LoadLevel(3);
            Debug.Log("One Player Lost");
        }
    }

    /// <summary>
    /// True when no tagged Player has a_Current false, so a scene with no Player objects also
    /// counts as all true.
    /// </summary>
    bool Result(){
        bool r = true;
        foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player")){
            PlayerData playerData = player.GetComponent<PlayerData>();
            if(!playerData.a_Current)
                r = false;
        }
        return r;
    }
    bool FalseResult(){
        bool f = true;
        foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player")){
            PlayerData playerData = player.GetComponent<PlayerData>();
            if(playerData.a_Current)
                f = false;
        }
        return f;
    }

    /// <summary>
    /// With fewer than two Player objects the loop is skipped and the method returns true;
    /// otherwise a single unanswered player makes it false.
    /// </summary>
    bool Answered(){
        bool r = true;
        GameObject [] players = GameObject.FindGameObjectsWithTag("Player");
        if(players.Length >= 2){
        foreach(GameObject player in players){
            PlayerData playerData = player.GetComponent<PlayerData>();
            if(!playerData.a_Answered)
                r = false;
        }
        }
        

        return r;
    }

    public void ResetAnswerAll(){
        foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player")){
            PlayerData playerData = player.GetComponent<PlayerData>();
            playerData.a_Answered = false;
            playerData.a_Current = false;
        }
    }

    public void AssignPD(
        PlayerDataBase _playerDataBase
    ){
        playerDataBase = _playerDataBase;
    }
    public void AddAttempted(){
    }
}
