using UnityEngine;

public class LoadBalls : MonoBehaviour
{
    public GameObject[] Balls;
    public int currentBallIndex;

    // Start is called before the first frame update
    void Start()
    {
        // The saved choice defaults to index 0; an index past the array length throws.
        currentBallIndex = PlayerPrefs.GetInt("SelectedBall", 0);
        // All skins are hidden first so exactly one stays active.
        foreach (GameObject ball in Balls)
        {
            ball.SetActive(false);
        }

        Balls[currentBallIndex].SetActive(true);

    }
}
