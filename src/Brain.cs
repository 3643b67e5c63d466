/*
 * Scene-wide quiz coordinator, reached through the static instance set in Awake. SetQuestion shows
 * one of the scene's static question objects and hides the rest. It also records the index in the
 * player's data and adds the matching entry of questions to playedQuestion, and GetPlayedID later
 * turns that history back into static indices. The other methods toggle UI pieces or pass answers
 * and result requests on to playerData.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;


public class Brain : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> questions=new List<GameObject>();
    [SerializeField]
    private List<GameObject> playedQuestion =new List<GameObject>();
    [SerializeField]
    private List<GameObject> removedQuestion = new List<GameObject>();

    /// <summary>
    /// Filled by GetPlayedID with the staticQuestions index of each played question, one entry for
    /// each match.
    /// </summary>
    public List<int> IdsPlayed = new List<int>();

    [SerializeField]
    private GameObject[] staticQuestions;

    public static Brain instance;

    public PlayerData playerData;

    public TMP_Text tm_Result;

    [SerializeField]
    private TMP_Text tm_Finished;

    [SerializeField]
    private GameObject ray_Blocker;

    [SerializeField]
    private GameObject i_Result;

    [SerializeField]
    private GameObject b_Proceed;

    [SerializeField]
    private GameObject QuestionLoadingPanel;

    public Transform[] playerNames;
    public Transform[] FlagPositions;
    public Transform questionPosition;
    // Start is called before the first frame update
    void Awake()
    {
        // The last Awake to run sets the instance; QuizManager reads it on the owning client.
        instance = this;
    }

    
    public void SetQuestion(int index)
    {
        // Hides the ray blocker so the question being shown accepts input.
        BlockInput(false);

        //Adding played questions..
        if(playerData.playerDataBase!=null)
        {
            // Each shown index is added, even if it was attempted before.
            playerData.playerDataBase.attempted.Add(index);
        }
        

        // Only the object at index stays active; all other static questions are hidden.
        for(int i=0;i<staticQuestions.Length;i++)
        {
            if(i==index)
            {
                staticQuestions[i].SetActive(true);
                continue;
            }
            else
            {
             staticQuestions[i].SetActive(false);
                if (playedQuestion.Count >= 1)
                {
                    foreach (GameObject g in playedQuestion)
                    {
                        
                    }
                }
            }
            
        }

        if(QuestionLoadingPanel.activeSelf)
        {
            QuestionLoadingBack(false);
        }

        Debug.Log(index.ToString() + "INdex");
        // The played entry is taken from questions, whose indices shift whenever
        // RemovedPlayedQuestions removes an item.
        playedQuestion.Add(questions[index]);

       
    }

    public void SetAnswer(bool _Value)
    {
      playerData.SetMyAnswer(_Value);
    }

    public void Resetter()
    {
        if (playerData != null)
        { 
        playerData.ResetAnswers();
        }

        
    }

    public void ProceedForResults()
    {
        playerData.SetResult();
    }

    public void SetFinishText(bool _Value)
    {
        tm_Finished.gameObject.SetActive(_Value);
    }

    /// <summary>
    /// Matches by object reference: if playedQuestion holds the object at staticQuestions[3], then
    /// 3 is added. Objects not in staticQuestions add nothing, and an object played twice adds its
    /// index twice.
    /// </summary>
    public void GetPlayedID()
    {
        IdsPlayed.Clear();
        if (playedQuestion.Count >= 1)
        {
            
            for (int i = 0; i < playedQuestion.Count; i++)
            {
                for (int j = 0; j < staticQuestions.Length; j++)
                {
                    if (playedQuestion[i] == staticQuestions[j])
                    {
                        IdsPlayed.Add(j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves an entry from questions to removedQuestion; later entries shift down by one, so
    /// GetterQuestionIndex then returns one less.
    /// </summary>
    public void RemovedPlayedQuestions(int _index)
    {
        removedQuestion.Add(questions[_index]);
        questions.RemoveAt(_index);
    }

    public int GetterQuestionIndex()
    {
        return questions.Count; 
    }

    public int GetterStaticIndex()
    {
        return staticQuestions.Length;
    }

    /// <summary>
    /// true activates the ray blocker object and false hides it.
    /// </summary>
    public void BlockInput(bool _Value)
    {
        ray_Blocker.SetActive(_Value);
    }

    public void ButtonProceed(bool _Value)
    {
        b_Proceed.SetActive(_Value);
    }

    public void SetResultText(bool _Value,string message)
    {
        i_Result.SetActive(_Value);
        tm_Result.text = message;
    }

    public void PassThroughFinelResults()
    {
        if (playerData != null)
        {
            playerData.ShowResultText();
        }
        
    }

    public void QuestionLoadingBack(bool _Value)
    {
        QuestionLoadingPanel.SetActive(_Value);
    }
}
