/*
 * Networked quiz for one player object, sharing its GameObject with PlayerData and a PhotonView.
 * The master client picks a question through IE_Qdelay and sends RPC_AddQuestions. That RPC
 * instantiates the question under Brain's questionPosition and wires its buttons to store true or
 * false in PlayerData. correctAnswer and wrongAnswer move to the next question on the owning
 * client and broadcast an RPC that sets the mine and networkElse flags.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;


public class QuizManager : MonoBehaviour
{
    public GameObject[] questions;
    private Brain brain;
    public PhotonView photonView;
    /// <summary>
    /// Index into questions of the question currently shown; only correctAnswer and wrongAnswer
    /// advance it.
    /// </summary>
    private int currentQuestion;
    public bool mine;
    public bool networkElse;
    
    private PlayerData playerData;

    [SerializeField]
    private GameObject q_Current;

    private AnswerHandler a_Current;

    [SerializeField]
    private Transform q_Handler;
   
    public void Start()
    {
      photonView = GetComponent<PhotonView>();
      playerData = GetComponent<PlayerData>();
      // Only the owning client caches the Brain singleton.
      if (photonView.IsMine)
      {
            brain = Brain.instance;
      }


      if (photonView.Owner.IsMasterClient)
      {

        }
    }

    [PunRPC]
    void RPC_AddQuestions(int value)
    {
        q_Current=Instantiate(questions[value],brain.questionPosition);
        a_Current = q_Current.GetComponent<AnswerHandler>();
        // The one true button and every false button all lead to playerData.SetMyAnswer.
        a_Current.t_Button.onClick.AddListener(QuestionTrueValue);

        foreach(Button g in a_Current.f_Button)
        {
            g.onClick.AddListener(QuestionFaleValue);
        }
    }

    IEnumerator IE_Qdelay(int value)
    {
        if (PhotonNetwork.IsMasterClient)
        {
            yield return new WaitForSeconds(0.5f);
            // AllBuffered sends the call to every client and keeps it for players who join later.
            photonView.RPC("RPC_AddQuestions", RpcTarget.AllBuffered, value);
        }
    }

    public void correctAnswer()
    {

        if(photonView.IsMine)
        {
            // On the last question nothing changes and no RPC is sent: with 3 questions and
            // currentQuestion 2, the check 3 != 3 fails.
            if (currentQuestion + 1 != questions.Length)
            {
                questions[currentQuestion].SetActive(false);

                currentQuestion++;
                questions[currentQuestion].SetActive(true);

                photonView.RPC("RPC_correctAnswer", RpcTarget.All);
            }
        }
        
    }

   
    public void wrongAnswer()
    {
        if(photonView.IsMine)
        {
            if (currentQuestion + 1 != questions.Length)
            {
                questions[currentQuestion].SetActive(false);

                currentQuestion++;
                questions[currentQuestion].SetActive(true);

                photonView.RPC("RPC_wrongAnswer", RpcTarget.All);
            }
        }
       

    }

    /// <summary>
    /// On the owner's copy this sets mine; on other clients' copies it sets networkElse.
    /// </summary>
    [PunRPC]
    void RPC_correctAnswer()
    {
        if(photonView.IsMine)
        {
            mine = true;
        }
        else
        {
            networkElse = true;
        }
    }

    [PunRPC]
    void RPC_wrongAnswer()
    {
        if(photonView.IsMine)
        {
            mine = false;
        }
        // networkElse is cleared on every copy, including the owner's.
        networkElse = false;
    }

    public void QuestionTrueValue()
    {
        playerData.SetMyAnswer(true);
    }

    public void QuestionFaleValue()
    {
        playerData.SetMyAnswer(false);
    }

}
