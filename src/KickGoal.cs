/*
 * Offline version of the kick. A click starts the kick animation, and Timedelay seconds later the
 * ball is pushed toward a target that tracks the mouse on the z = 0 plane. The same step sets
 * kicked, which Ball_Collisions reads to time a miss and clears when it resets the round.
 */
using UnityEngine;

public class KickGoal : MonoBehaviour
{
    public GameObject ball;
    public Transform target;
    public float ballSpeed;
    public AudioSource ballKick;
    public Animator animator;
    [SerializeField]
    private float Timedelay= 0.6f;
    Plane plane = new Plane(Vector3.forward, 0);

    public bool kicked;

    public float time;

    public bool clicked;

    private void Update()
    {
        
        Vector3 direction = target.position - ball.transform.position;
        
        if (Input.GetMouseButtonDown(0))
        {
            clicked = true ;
        }

        // clicked stays true across frames, so the impulse lands Timedelay seconds (0.6 by
        // default) after the click, in step with the kick animation.
        if(clicked == true)
        {
            animator.SetBool("Kick", true);
            time += Time.deltaTime;
            if (time >= Timedelay)
            {
                time = 0;
                ballKick.Play();
                kicked = true;
                // The impulse is direction times ballSpeed with no normalising, so a farther aim
                // point gives a harder shot.
                ball.GetComponent<Rigidbody>().AddForce(direction * ballSpeed, ForceMode.Impulse);
                clicked = false;
            }

           
        }

        float hitDistance; 
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (plane.Raycast(ray, out hitDistance))
        {
            Vector3 hitPoint = ray.GetPoint(hitDistance);

            target.position = new Vector3(hitPoint.x, hitPoint.y, 0);
           
        }
    

        
    }
}
