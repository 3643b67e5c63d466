/*
 * Networked kick for the player who owns this PhotonView. A mouse click starts the kick animation,
 * and Timedelay seconds later an impulse pushes the ball toward a target that follows the mouse
 * across the z = 0 plane.
 */
using UnityEngine;
using Photon.Pun;

public class Ball_movement : MonoBehaviour
{
    public GameObject ball;
    public Transform target;
    public float ballSpeed;
    public AudioSource ballKick;
    public Animator animator;
    [SerializeField]
    private float Timedelay = 0.6f;
    Plane plane = new Plane(Vector3.forward, 0);

    public bool kicked;

    public float time;

    public bool clicked;

    [SerializeField]
    private PhotonView pv;

    
    private void Start()
    {
        pv = GetComponent<PhotonView>();
        
    }

    private void Update()
    {
        // Only the owner of this PhotonView reads input and moves the ball; on other clients this
        // component does nothing.
        if (!pv.IsMine) return;
        
        
        Vector3 direction = target.position - ball.transform.position;
        
        if (Input.GetMouseButtonDown(0))
        { 
            clicked = true ;
        }

        if(clicked == true)
        {
            animator.SetBool("Kick", true);
            time += Time.deltaTime;
            if (time >= Timedelay)
            {
                time = 0;
                ballKick.Play();
                kicked = true;
                // direction is not normalised, so the impulse grows with distance: a target 10
                // units from the ball with ballSpeed 2 gives an impulse of 20.
                ball.GetComponent<Rigidbody>().AddForce(direction * ballSpeed, ForceMode.Impulse);
                clicked = false;
            }

           
        }

        float hitDistance; 
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The cursor ray is intersected with the z = 0 plane, and the target moves to that point
        // every frame.
        if (plane.Raycast(ray, out hitDistance))
        {
            Vector3 hitPoint = ray.GetPoint(hitDistance);

            target.position = new Vector3(hitPoint.x, hitPoint.y, 0);
           
        }
    

        
    }
}
