using UnityEngine;

/// <summary>
/// Runs the hurdle race's questions; a right answer lets the runner jump the next hurdle, a wrong one
/// does not.
/// </summary>
public class HurdleQuestionsManager : MonoBehaviour
{
    public PlayerRunControl playerRunControl;

    public GameObject fullQuestionPannel;
    public GameObject[] questions;

    public bool answered;
    public int currentLevel;
    public int checkpointLevel = 1;

    void Update()
    {
        // Passing a checkpoint's place makes it the one resetPLayerFromCheckpoint brings the runner back to.
        float z = playerRunControl.player.transform.position.z;
        if (z >= 3530f)
        {
            checkpointLevel = 3;
        }
        else if (z >= 1850f && checkpointLevel < 2)
        {
            checkpointLevel = 2;
        }
    }

    public void correctAnswer()
    {
        answered = true;
        playerRunControl.AllowedToJump = true;
        playerRunControl.StartCoroutine(playerRunControl.DisableQuestionpannel_CorrectAns());
        nextQuestion();
    }

    public void wrongAnswer()
    {
        answered = true;
        playerRunControl.AllowedToJump = false;
        playerRunControl.StartCoroutine(playerRunControl.DisableQuestionpannel_WrongAns());
        nextQuestion();
    }

    void nextQuestion()
    {
        questions[currentLevel].SetActive(false);
        // The last question stays the current one, so the runner's index never runs past the list.
        if (currentLevel + 1 != questions.Length)
        {
            currentLevel++;
        }
    }
}
