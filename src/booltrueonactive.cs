/*
 * Resets the shared kick state for a new attempt and sometimes spawns a coin. Start replaces the
 * Inspector references with the first Ball_movement and ScoreSystem found in the scene.
 */
using UnityEngine;


public class booltrueonactive : MonoBehaviour
{
    public Transform[] spawnpoint;

    public GameObject coinPrefab;

    [SerializeField]
    Ball_movement ball_Movement;
    [SerializeField]
    ScoreSystem scoreSystem;
    // Start is called before the first frame update
    void Start()
    {
        ball_Movement = FindObjectOfType<Ball_movement>();
        scoreSystem = FindObjectOfType<ScoreSystem>();
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void boolReset()
    {
        scoreSystem.win = false;
        scoreSystem.time = 0;

        // The integer Random.Range excludes its upper bound, so this gives 1 or 2, and a coin
        // appears half the time.
        int chanceBasedValue = Random.Range(1, 3);

         // Picks one spawn index. The loop then instantiates a coin only at that index, so at most
         // one coin appears. With an empty array the loop does not run.
         int randomSpwanpoint = Random.Range(0, spawnpoint.Length);

        Debug.Log(chanceBasedValue);
        if (chanceBasedValue == 2)
        {
            for (int i = 0; i < spawnpoint.Length; i++)
            {
                if(randomSpwanpoint == i)
                Instantiate(coinPrefab, spawnpoint[i].position, Quaternion.identity);
            }
        }
        
    }

}
