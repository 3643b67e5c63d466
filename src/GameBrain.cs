/*
 * Holds the match state for the penalty scene: kicker and keeper scores, the round counter, and
 * the score, timer and end-screen texts. It exposes itself through the static instance set in
 * Awake. PlayerDataBase uses that instance to copy stored scores in, advance the round and show
 * the end screen. Calls into playerDataBase from here are skipped while that reference is null.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Photon.Pun;



public class GameBrain : MonoBehaviour
{
    public static GameBrain instance;
    [Header("Components")]
    public Transform kicker_Pos;
    public Transform keeper_Pos;
    [SerializeField] TMP_Text tm_YourScore;
    [SerializeField] TMP_Text tm_OpponentScore;
    [SerializeField] TMP_Text[] scoreText;
    [SerializeField] TMP_Text tm_MiniQTimer;

    [SerializeField] int TotalRounds = 5;

    public GameObject MissedScreen;
    public GameObject GameOverPannel;
    public TMP_Text tm_GameText;
    public TMP_Text tm_HighScore;

    public int KickerScore;
    public int GoalKeeperScore;

    public int currentRound;
    public bool gameEnded = false;
    [SerializeField] ParticleSystem winParticles;


    [Header("End Screen Equips")]
    [SerializeField]GameObject GameEndPanel;
    [SerializeField]TMP_Text tm_WinnerName;
    [SerializeField]TMP_Text tm_MyScoreOrYourScoreHeader;
    [SerializeField]TMP_Text tm_YourScoreEnd;
    [SerializeField]TMP_Text tm_OpponenetScoreEnd;
    
    public PlayerDataBase playerDataBase;



    private void Awake() {
        // The last Awake wins, so each newly loaded scene's GameBrain replaces the static
        // reference and callers reach the most recent one.
        instance = this; 
    }
    public void SetScore(string score){
        foreach(TMP_Text t in scoreText)
            t.text = score;
    }

    /// <summary>
    /// Adds this scene's keeper and kicker counts onto the stored totals, keeper first to match the
    /// parameter order of SetScoresForPlayers.
    /// </summary>
    public void ScoreToData(){
        if(playerDataBase != null){
            playerDataBase.SetScoresForPlayers(GoalKeeperScore,KickerScore);
            Debug.Log("Scored");
        }
    }
    /// <summary>
    /// Each call adds one point here and one to the stored totals through AddKicker, which also
    /// decides whether the point belongs to the local player and can send the win RPC.
    /// </summary>
    public void SetKicker_Score(int scoreValue){ 
        this.KickerScore++;
        
        if(playerDataBase != null)
        this.playerDataBase.AddKicker();
    }

    public void SetKeeper_Score(int scoreValue){ 
        this.GoalKeeperScore++;

        if(playerDataBase != null)
        this.playerDataBase.AddKeeper();
    }

    bool startTimer;
    int sec;
    public bool timecounter;  
    public bool GameEnded;  


    public void PlayWinPartical(){
        winParticles.Play();
    }

    /// <summary>
    /// Counts up to at most 8 and flags the game as over from round 6 on; a call at 5 gives 6 and
    /// sets gameEnded, and a call at 8 leaves it at 8.
    /// </summary>
    public void SetCurrentRound(){
        if(currentRound <= 7)
            currentRound+=1;
        if(currentRound >= 6)
            gameEnded = true;
    }

    public void ShowScoreFor_YourScore(){
    }

    public void ShowScoreFor_OpponentScore(){
    }

    public void Set_YourScore_Text(string scoreText){
            tm_YourScore.text = scoreText;
    }
    public void Set_Opponent_Text(string scoreText){
            tm_OpponentScore.text = scoreText;
    }

    public void SetTimer(string message){
        if(!startTimer)
            startTimer = true;
    }
    /// <summary>
    /// Shows the message followed by the elapsed seconds in red, ticking once a second until
    /// timecounter becomes true, which RPC_SetGameBrainChecksForWin sets.
    /// </summary>
    IEnumerator IE_Timer(string message){
        while(!timecounter){
            string time = sec.ToString();
            tm_MiniQTimer.text = message + "<color=red>" + time + "</color>";
            yield return new WaitForSeconds(1);
            sec++;
        }
    }

    public void WinnerCheck(){
        if(playerDataBase != null)
            playerDataBase.ShowRoundScores();
    }

    public void SetGameEnded_Screen(){
        GameEndPanel.SetActive(true);
    }
    public void SetGameEndWinnerScreen(string winnerName){
        tm_WinnerName.text = winnerName;
    }

    public void SetYourScore(string yourScore){

    }
    public void Set_ScoresEnd(string myScore, string OpponentScore){
        this.tm_YourScoreEnd.text = myScore;
        this.tm_OpponenetScoreEnd.text = OpponentScore;
    }



    public void QuiteRoom(){
        if(playerDataBase != null){
            PlayerDataBase.instance.Leave();
        }
    }

}
