/*
 * Shows one question object at a time from a list filled in the inspector and hides all the
 * others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;



public class QuestionData : MonoBehaviour
{
    [SerializeField] private List<GameObject> questions = new List<GameObject>();
    PhotonView pv;
    private void Awake() {
        pv = GetComponent<PhotonView>();
    }
    public void SetQuestion(int index){
        // An index outside 0 to Count-1 matches no entry, so every question is hidden; index 3
        // with three questions hides all three.
        for(int i = 0; i < questions.Count; i++){
            if(i == index){
                questions[i].SetActive(true);
            }else{
                questions[i].SetActive(false);
            }
        }
        StartCoroutine(DelayRemover(index));
    }
    IEnumerator DelayRemover(int index){
        yield return new WaitForSeconds(5);
    }
     


    public int GetLenght(){
        return questions.Count;
    }
}
