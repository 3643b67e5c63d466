/*
 * Picks the next quiz question on the master client and broadcasts its index so every client shows
 * the same one. After a one-second delay the master reads the question count from Brain and draws
 * a random index. It sends that index by RPC and counts i_Questions down after each question sent.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections;

public class QuizeHandler : MonoBehaviour
{
    [SerializeField] int i_Questions = 3;
    private Brain brain;
    private PhotonView pv;
    private PlayerData playerData;
    PlayerDataBase playerDataBase;


    private void Start() {
        pv = GetComponent<PhotonView>();
        if(pv.IsMine)
        {
            brain = Brain.instance;
            brain.playerData = GetComponent<PlayerData>();
            playerData = GetComponent<PlayerData>();
        }

        if(PhotonNetwork.IsMasterClient)
        {
            Debug.Log("isMasterClient");
            StartCoroutine(Delay());
        }
    }

    public void SetNextQuestion(){
        if(PhotonNetwork.IsMasterClient)
        {
            Debug.Log("isMasterClient Setting Up The Questions");
            StartCoroutine(Delay());
        }
    }
    IEnumerator Delay(){
        // Only the master's own player object passes this check, and that is also the object whose
        // Start cached brain and playerData, since both need pv.IsMine.
        if(pv.Owner.IsMasterClient)
        {
            yield return new WaitForSeconds(1);

            if(playerDataBase == null){
                playerDataBase = playerData.playerDataBase;
            }

            this.i_Questions = brain.GetterStaticIndex();
            if(i_Questions >= 1)
                SetQuestion();
        }
    }

    void SetQuestion(){
        if(pv.Owner.IsMasterClient){
            // Random.Range with ints excludes the upper bound, so i_Questions 3 draws 0, 1 or 2.
            int val = Random.Range(0,i_Questions);
            Brain.instance.ButtonProceed(false);

            // An attempted pick is drawn again while some question has not been attempted yet.
            if(!playerDataBase.attempted.Contains(val) || playerDataBase.attempted.Count >= i_Questions)
            {
                pv.RPC("RPC_SetQuestion", RpcTarget.All, val);
                i_Questions--;
            }else{
                SetQuestion();
            }
        }
    }
   
    [PunRPC]
    void RPC_SetQuestion(int q_Value){
        if(playerData != null){
            
            playerData.AddAttempted();
        }

        Brain.instance.SetQuestion(q_Value);
        Debug.Log(q_Value + " INd");

        Brain.instance.SetFinishText(false);
    }


}
