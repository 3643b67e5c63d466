/*
 * Moves the goalie each frame to the ball's x position, keeping its own y and z.
 */
using UnityEngine;

public class goalKeeperMovement : MonoBehaviour
{
    public GameObject goalie;
    public GameObject ball;
    public GameObject goal;
    public GameObject player;

    public int goalWidth = 20;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        goalie.transform.position = new Vector3(ball.transform.position.x, goalie.transform.position.y, goalie.transform.position.z);
        // goalWidth/2 is integer division: 20 gives 10, and 21 also gives 10. With the goal at x 0
        // and width 20, the player counts as inside only when strictly between -10 and 10.
        if (player.transform.position.x > (goal.transform.position.x - (goalWidth/2)) 
            &&
            player.transform.position.x < (goal.transform.position.x + (goalWidth/2)))
        {
            goalie.transform.position = new Vector3(ball.transform.position.x, goalie.transform.position.y, goalie.transform.position.z);
        }
    }
}
