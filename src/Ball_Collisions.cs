/*
 * Scores penalty kicks in the quiz game and then brings the quiz back on screen. A goal is counted
 * when the ball enters a trigger tagged Finish: the user gets the point if the user's kicker
 * object is active, and the AI gets it if the AI's kicker is active. If a kick flag from KickGoal
 * or Kicker_AI stays set for timeDelay seconds with no goal, the defending side gets the point
 * instead. The win and OnceUpdate flags stop one shot from counting twice. resetQuizPannel starts
 * after each counted shot; it hides the players, shows the questions, puts the ball back and
 * clears those flags. Reaching 5 points shows a final win or lose panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Ball_Collisions : MonoBehaviour
{
    public KickGoal kickGoalScript;
    public Kicker_AI kicker_AIScript;
    public SoloQuizManager soloQuizManagerScript;

    /// <summary>
    /// Running totals for the user and the opponent; either one reaching 5 raises a final panel in
    /// Update.
    /// </summary>
    public int My_score;
    public int AI_score;
    public AudioSource chearing;
    public AudioSource BallCollideWithNetSteel;
    public AudioSource ballCatch;
    /// <summary>
    /// Seconds a kick flag must stay set with no goal before the shot is counted as missed or
    /// saved.
    /// </summary>
    public float timeDelay = 2.5f;
    public GameObject Kicker_User, Kicker_AI, goalPostBox;
    public GameObject ball;
    public Rigidbody ballRB;

    public ParticleSystem winParticles;

    public TextMeshProUGUI my_score;
    public TextMeshProUGUI opponent_Score;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI scoreText2;
    public TextMeshProUGUI finalScoreTextwin;
    public TextMeshProUGUI finalScoreTextlose;
    public GameObject finalWinPannel;
    public GameObject finalLosePannel;

    public bool win;
    /// <summary>
    /// Set when a shot is credited through the timeout path in Update and cleared only at the end
    /// of resetQuizPannel, so the scoring branches skip that shot.
    /// </summary>
    public bool OnceUpdate;
    public float time;
    
    // Start is called before the first frame update
    public void Start()
    {
        // Both score labels use the form My_score--AI_score, for example 2--1.
        scoreText.text = My_score.ToString() + "--" + AI_score.ToString();
        scoreText2.text = My_score.ToString() + "--" + AI_score.ToString();
    }

    // Update is called once per frame
    public void Update()
    {
        my_score.text = My_score.ToString();
        opponent_Score.text = AI_score.ToString();

        // These checks run every frame, so once a side has 5 points (say 5--3) its panel and final
        // text are set again on each frame.
        if(My_score >= 5)
        {
            finalWinPannel.SetActive(true);
            finalScoreTextwin.text = My_score.ToString() + "--" + AI_score.ToString();
        }

        if(AI_score >= 5)
        {
            finalLosePannel.SetActive(true);
            finalScoreTextlose.text = My_score.ToString() + "--" + AI_score.ToString();
        }

        // Either kick flag starts the clock; resetQuizPannel sets time back to 0.
        if(kickGoalScript.kicked || kicker_AIScript.AI_kicked)
        {
            time += Time.deltaTime;
            if(time >= timeDelay && win != true)
            {
                
                // When the user is kicking, a timed-out shot goes to the AI, and when the AI is
                // kicking it goes to the user. Example: with timeDelay 2.5, the user's kick flag
                // set and no Finish trigger within 2.5 seconds, 0--0 becomes 0--1.
                if(Kicker_User.activeSelf == true && win != true && OnceUpdate == false)
                {
                    
                    AI_score += 1;
                    scoreText.text = My_score.ToString() + "--" + AI_score.ToString();
                    scoreText2.text = My_score.ToString() + "--" + AI_score.ToString();
                    OnceUpdate = true;
                    StartCoroutine(resetQuizPannel());
                }
                if(Kicker_AI.activeSelf == true && win != true && OnceUpdate == false)
                {

                    My_score += 1;
                    scoreText.text = My_score.ToString() + "--" + AI_score.ToString();
                    scoreText2.text = My_score.ToString() + "--" + AI_score.ToString();
                    OnceUpdate = true;
                    StartCoroutine(resetQuizPannel());
                }

            }
        }


    }

    void OnTriggerEnter(Collider collisioninfo)
    {
        
        // Which side scores depends on which kicker object is active when the ball enters the goal
        // trigger. A shot already counted as saved (OnceUpdate) scores nothing.
        if (collisioninfo.tag == "Finish" && Kicker_User.activeSelf == true && OnceUpdate == false)
        {
            // The goal box stays inactive until resetQuizPannel turns it back on, and setting win
            // to true stops the timeout branch in Update from also crediting this shot.
            goalPostBox.SetActive(false);
            win = true;
            winParticles.Play(true);
            chearing.Play();
            My_score += 1;
            scoreText.text = My_score.ToString() + "--" + AI_score.ToString(); 
            scoreText2.text = My_score.ToString() + "--" + AI_score.ToString(); 
            
            StartCoroutine(resetQuizPannel());
            PlayerPrefs.GetInt("Score", 0); 
        }

        if (collisioninfo.tag == "Finish" && Kicker_AI.activeSelf == true && OnceUpdate == false)
        {
            goalPostBox.SetActive(false);
            win = true;
            winParticles.Play(true);
            chearing.Play();
            AI_score += 1;
            scoreText.text = My_score.ToString() + "--" + AI_score.ToString();
            scoreText2.text = My_score.ToString() + "--" + AI_score.ToString();
            
            StartCoroutine(resetQuizPannel());
            PlayerPrefs.GetInt("Score", 0);
        }

        // Contact with the net or the goalkeeper only plays a sound and does not change the score.
        if(collisioninfo.tag == "NetSteel")
        {
            BallCollideWithNetSteel.Play();
        }
        if(collisioninfo.tag == "GoalKeeper")
        {
            ballCatch.Play();
        }
    }
    /// <summary>
    /// Three seconds after a counted shot, this hides both kicker and goalkeeper pairs and the
    /// result panels on soloQuizManagerScript. It then shows the question panel and camera again
    /// and clears every flag that Update and OnTriggerEnter test.
    /// </summary>
    IEnumerator resetQuizPannel()
    {
        yield return new WaitForSeconds(3f);
        
        soloQuizManagerScript.kicker_User.SetActive(false);
        soloQuizManagerScript.goalKeeper_User.SetActive(false);
        soloQuizManagerScript.kicker_AI.SetActive(false);
        // The Kicker_AI component is also disabled, so that enabling it again later reruns its
        // OnEnable, which schedules the next AI kick.
        soloQuizManagerScript.kicker_AI.GetComponent<Kicker_AI>().enabled = false;
        soloQuizManagerScript.goalKeeper_AI.SetActive(false);
        soloQuizManagerScript.winPannel.SetActive(false);
        soloQuizManagerScript.losePannel.SetActive(false);
        soloQuizManagerScript.questionPannel.SetActive(true);
        soloQuizManagerScript.cammera.SetActive(true);
        goalPostBox.SetActive(true);
        kickGoalScript.kicked = false;
        kicker_AIScript.AI_kicked = false;
        win = false;
        time = 0;
        // Ball Restting
        ballRB.drag = 10f;
        ballRB.angularDrag = 10f;
        ball.transform.position = new Vector3(4f, 7.5f, -69f);
        // The ball is held at its spot with drag 10 for one second to damp leftover motion; normal
        // drag values and OnceUpdate come back only after this wait.
        yield return new WaitForSeconds(1f);
        ballRB.drag = 0f;
        ballRB.angularDrag = 0.05f;
        OnceUpdate = false;
        

    }
}
