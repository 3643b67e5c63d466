/*
 * Runs one kick on the networked ball. It times the kick, reacts to goal, net and keeper triggers,
 * and turns score, sound and UI changes into buffered Photon RPCs that GameBrain.instance applies
 * on every client. Most sends are gated on pv.IsMine, while the receiving methods run everywhere.
 * A goal, or Timedelay seconds after the kick without one, starts GameOverSceneAfter2Sec. That
 * shows the game-over panel, and five seconds later PlayerAccess is asked to change scene unless
 * GameBrain reports the game has ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Photon.Pun;

public class ScoreSystem : MonoBehaviour
{
    public TextMeshProUGUI InGameScoreText;
    public TextMeshProUGUI InGameCoinText;
    public TextMeshProUGUI Highscore;
    public TextMeshProUGUI GameoverscoreText;
    public Rigidbody RB;
    public int score;

    [SerializeField]
    GameObject football;
    [SerializeField]
    GameObject GoalKeeper;

    [SerializeField]
    booltrueonactive Booltrueonactive;

    /// <summary>
    /// Seconds since the kick. It grows only while kicked is true and win is false, and boolReset
    /// sets it back to 0.
    /// </summary>
    public float time;

    [SerializeField]
    float Timedelay = 3;

    public GameObject GameOverPannel;

    public GameObject kickButton;

    /// <summary>
    /// Set by a goal trigger, which stops the miss timer. boolReset clears it.
    /// </summary>
    public bool win;

    public GameObject MissedScreen;

    [SerializeField]
    Ball_movement ball_Movement;

    public AudioSource chearing;
    public AudioSource ballCatch;
    public AudioSource BallCollideWithNetSteel;
    public AudioSource BallBounce;
    public AudioSource coinPickup;

    [SerializeField]
    ParticleSystem winparticle;

    [SerializeField]
    GameObject Win_box;
    public Animator animator;
    public Animator GK_Anim;

    public float scoreFloat;

    /// <summary>
    /// Keeps one goal from adding kicker score twice.
    /// </summary>
    bool isHitedtoNet;
    /// <summary>
    /// Set once the keeper has been given its point for a miss.
    /// </summary>
    bool isBleckTheGoal;

    bool setScorePlayers;
    GameBrain gameBrain;
    PhotonView pv;

    public PlayerAccess playerAccess;
    bool gameEnded;


    private void Awake()
    {
        pv = GetComponent<PhotonView>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // gameBrain is cached only on the owner; the RPC receivers use GameBrain.instance
        // directly.
        if(pv.IsMine)
        {
            gameBrain = GameBrain.instance;
        }
        Debug.Log(GameObject.FindGameObjectsWithTag("DataBase").Length + "Are Found");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Pressing R wipes every PlayerPrefs key, including the saved name, flag index and
            // best "Score".
            PlayerPrefs.DeleteAll();
        }

        if (ball_Movement.kicked == true && win == false)
        {
            time += Time.deltaTime;
        
            if(time >= Timedelay)
            {
                // The kick is over, so this fires once a kick. isBleckTheGoal and setScorePlayers
                // keep the keeper point and SetScoreInData to one send each.
                time = 0;
                ball_Movement.kicked = false;
                SetMissedScreens();
                if (pv.IsMine)
                {
                    if (isBleckTheGoal == false)
                    {
                    pv.RPC("SetKeeperScore", RpcTarget.AllBuffered, 1);
                            isBleckTheGoal = true;
                    }
                pv.RPC("RPC_HighScore", RpcTarget.AllBuffered);
                pv.RPC("RPC_YourScore", RpcTarget.AllBuffered);
                }
                // Unlike the block above, this send is not gated on pv.IsMine.
                if (setScorePlayers == false)
                {
                    pv.RPC("SetScoreInData", RpcTarget.AllBuffered);
                    setScorePlayers = true;
                }
                // Runs on every client whose timer expired. Ball_movement is disabled locally, but
                // only the owner sends the panel RPC.
                StartCoroutine(GameOverSceneAfter2Sec());
            }
            
        }
    }

    [PunRPC]
    void SetScoreInData()
    {
    }

    [PunRPC]
    void SetKickerScore(int scoreValue)
    {
        // Both shown callers pass 1, so each call adds one point through GameBrain.
        GameBrain.instance.SetKicker_Score(scoreValue);
    }
    [PunRPC]
    void SetKeeperScore(int scoreValue)
    {
        GameBrain.instance.SetKeeper_Score(scoreValue);
    }

    [PunRPC]
    void RPC_HighScore()
    {
    }
    [PunRPC]
    void RPC_YourScore()
    {
    }

    void SetMissedScreens()
    {
        if(pv.IsMine)
        {
            pv.RPC("RPC_SetMissedScreens", RpcTarget.AllBuffered);
        }
    }

    [PunRPC]
    void RPC_SetMissedScreens()
    {
        GameBrain.instance.MissedScreen.SetActive(true);
        // Activates the missed-goal overlay and plays its "GoalMissed" animator state.
        GameBrain.instance.MissedScreen.GetComponent<Animator>().Play("GoalMissed");
    }
    void SetScore(int _Value)
    {
        if(pv.IsMine)
        {
            pv.RPC("RPC_SetScore", RpcTarget.AllBuffered, _Value);

        }
    }

    [PunRPC]
    void RPC_SetScore(int _Value)
    {
        // GameBrain.SetScore takes the score as a string.
        string scoreValue = _Value.ToString();
        GameBrain.instance.SetScore(scoreValue);
    }

    [PunRPC]
    void RPC_Sound_BallBounce()
    {
        BallBounce.Play();
    }

    [PunRPC]
    void RPC_Sound_Chearing()
    {
        chearing.Play();
    }

    [PunRPC]
    void RPC_Sound_BallCollideWithNetSteel()
    {
        BallCollideWithNetSteel.Play();
    }
    [PunRPC]
    void RPC_Sound_BallCatch()
    {
        ballCatch.Play();
    }

    [PunRPC]
    void RPC_Sound_WinParticals()
    {
        GameBrain.instance.PlayWinPartical();
    }

    [PunRPC]
    void RPC_GameOverPanel(bool value)
    {
        GameBrain.instance.GameOverPannel.SetActive(value);
        // GameEnded is copied before WinnerCheck runs, so any change WinnerCheck makes is not seen
        // here. DelayStartNestQuestion reads GameBrain.instance.GameEnded again after five
        // seconds.
        gameEnded = GameBrain.instance.GameEnded;
        GameBrain.instance.WinnerCheck();

        // Only true is passed on, so once PlayerAccess.gameEnded is set it stays set and
        // ChangeScene stops sending.
        if(gameEnded == true && playerAccess != null)
        {
            playerAccess.gameEnded = gameEnded;
        }

        StartCoroutine(DelayStartNestQuestion());
    }

    IEnumerator DelayStartNestQuestion()
    {
        yield return new WaitForSeconds(5);
        if(PhotonNetwork.IsMasterClient)
        {
            RPC_NextQuestion();
        }

        // While the game continues, the scene change is requested through PlayerAccess. The
        // null-conditional skips this when playerAccess was never assigned.
        if (GameBrain.instance.GameEnded == false)
        {
            playerAccess?.ChangeScene();
        }
    }

    void RPC_NextQuestion()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only hard impacts make a sound: a relative speed of 25 plays nothing, and 31 plays the
        // bounce on all clients.
        if (collision.relativeVelocity.magnitude > 30 && pv.IsMine)
        {
            pv.RPC("RPC_Sound_BallBounce", RpcTarget.AllBuffered);
        }
    }

    void OnTriggerEnter(Collider collisioninfo)
    {
        if (!pv.IsMine) { return; }

        // A ball that reaches the goal after its kick has counted as a miss scores nothing.
        if (collisioninfo.tag == "Finish" && isBleckTheGoal == false)
        {
            if (pv.IsMine)
            {
                if (isHitedtoNet == false)
                {
                    score++;
                    pv.RPC("SetKickerScore", RpcTarget.AllBuffered, 1);

                    // The best score is stored only when beaten: stored 4 and score 5 writes 5,
                    // while score 3 leaves 4.
                    if(score > PlayerPrefs.GetInt("Score", 0))
                    {
                    PlayerPrefs.SetInt("Score", score);
                    }
                   
                    isHitedtoNet = true;
                }
            }
            // This starts on every qualifying Finish entry, not only the first one that scores.
            StartCoroutine(GameOverSceneAfter2Sec());

            scoreFloat = score;

            // Keeper animation speed rises by 0.05 per goal: a score of 4 gives 1.2.
            GK_Anim.SetFloat("Speed", 1 + (scoreFloat/20));

            win = true;

            if(pv.IsMine)
            {
                pv.RPC("RPC_Sound_Chearing", RpcTarget.AllBuffered);
                pv.RPC("RPC_Sound_WinParticals", RpcTarget.AllBuffered);
            }
        }
        if (collisioninfo.tag == "NetSteel" && pv.IsMine)
        {
            pv.RPC("RPC_Sound_BallCollideWithNetSteel", RpcTarget.AllBuffered);
        }
        if(collisioninfo.tag == "GoalKeeper" && pv.IsMine)
        {
            pv.RPC("RPC_Sound_BallCatch", RpcTarget.AllBuffered);
        }
    }

    IEnumerator GameOverSceneAfter2Sec()
    {
        // Ball input stops at once; the owner sends the panel RPC after two seconds.
        ball_Movement.enabled = false;
        yield return new WaitForSeconds(2f);
        if(pv.IsMine)
        {
            pv.RPC("RPC_GameOverPanel", RpcTarget.AllBuffered, true);
        }
    }

    IEnumerator ResetGameScene()
    {
       animator.SetBool("Kick", false);
        yield return new WaitForSeconds(2f);
        // After the kick animation is cleared and two seconds pass, the football returns to a
        // fixed spot. A drag of 5 for one second damps leftover motion before drag goes back to 0.
        // The goal box, flags and keeper collider are then restored.
        football.transform.position = new Vector3(5, 6.84f, -67.89f);
        RB.velocity = Vector3.zero;
        RB.drag = 5;
        yield return new WaitForSeconds(1f);
        RB.drag = 0;
        Win_box.SetActive(true);
        Booltrueonactive.boolReset();
        GoalKeeper.GetComponent<BoxCollider>().enabled = true;
    }
}
