/*
 * Runs the offline quiz that hands out penalty kicks. A correct answer shows the win panel, and
 * two seconds later swaps the camera and question panel for the user's kicker and the AI
 * goalkeeper. A wrong answer does the same with the user's goalkeeper and the AI kicker. In both
 * cases the next question is activated at once, Ball_Collisions later brings the quiz back on
 * screen, and after the last question the final panel depends on the two scores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoloQuizManager : MonoBehaviour
{
    public Ball_Collisions ball_Collisions;

    public GameObject[] questions;
    public GameObject winPannel;
    public GameObject losePannel;
    public GameObject cammera;
    public GameObject questionPannel;
    public GameObject kicker_User;
    public GameObject goalKeeper_User;
    public GameObject kicker_AI;
    public GameObject goalKeeper_AI;

    /// <summary>
    /// Index of the active entry in questions.
    /// </summary>
    public int currentLevel;

    public void correctAnswer() 
    {
       
        // Example: with 5 questions, levels 0 to 3 move on to the next question and level 4 goes
        // to the final panel.
        if(currentLevel + 1 != questions.Length)
        {   
            questions[currentLevel].SetActive(false); 
            winPannel.SetActive(true);
            StartCoroutine(youWinPannelIenum());
            currentLevel++;
            questions[currentLevel].SetActive(true);
        }
        else if(ball_Collisions.My_score > ball_Collisions.AI_score)
        {
            ball_Collisions.finalWinPannel.SetActive(true);
            ball_Collisions.finalScoreTextwin.text = ball_Collisions.My_score.ToString() + "--" + ball_Collisions.AI_score.ToString();
        }
        else
        {
            
            // Ties land here, so 2--2 shows the lose panel.
            ball_Collisions.finalLosePannel.SetActive(true);
            ball_Collisions.finalScoreTextlose.text = ball_Collisions.My_score.ToString() + "--" + ball_Collisions.AI_score.ToString();
        }
    }

    IEnumerator youWinPannelIenum()
    {
        yield return new WaitForSeconds(1f);
        // winPannel is already active from correctAnswer; this activates it again after one
        // second.
        winPannel.SetActive(true);
        yield return new WaitForSeconds(1f);
        // After the second wait the quiz is hidden and the user's kicker and the AI goalkeeper are
        // brought up for the shot.
        questionPannel.SetActive(false);
        cammera.SetActive(false);
        kicker_User.SetActive(true);
        goalKeeper_AI.SetActive(true);
        
    }



    public void wrongAnswer()
    {

        // On the last question a wrong answer, like a right one, shows the final panel chosen by score.
        if(currentLevel + 1 != questions.Length)
        {
            questions[currentLevel].SetActive(false);
            losePannel.SetActive(true);
            // The coroutine runs alongside the next lines, so the next question is already active
            // while the shot plays.
            StartCoroutine(youLosePannelIenum());
            currentLevel++;
            questions[currentLevel].SetActive(true);
        }
        else
        {
            // On the last question correctAnswer only shows the final panel.
            correctAnswer();
        }
        
    }

    IEnumerator youLosePannelIenum()
    {
        yield return new WaitForSeconds(1f);
        losePannel.SetActive(true);
        yield return new WaitForSeconds(1f);
        questionPannel.SetActive(false);
        cammera.SetActive(false);
        goalKeeper_User.SetActive(true);
        kicker_AI.SetActive(true);
        // Enabling the Kicker_AI component runs its OnEnable, which waits 1.5 to 2.5 seconds and
        // then kicks the ball.
        kicker_AI.GetComponent<Kicker_AI>().enabled = true;
        
    }
}
