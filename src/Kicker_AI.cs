using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kicker_AI : MonoBehaviour
{
    public Animator animator;
    public float ballSpeed = 1f;
    public AudioSource ballKick;
    public Transform target;
    public GameObject ball;
    public Vector3 direction;
    public bool AI_kicked;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Each time the AI kicker is enabled it schedules one kick, so re-enabling it starts the next
    /// shot.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(waitBeforeKick());
    }

    IEnumerator waitBeforeKick()
    {
        yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
        animator.SetBool("Kick", true);
        AI_kicked = true;
        yield return new WaitForSeconds(0.6f);
        ballKick.Play();
        // The aim is randomised after the wind-up, and the impulse goes towards that aim.
        target.position = new Vector3(Random.Range(-21,21), Random.Range(5f, 21f), 0f);
        direction = target.position - ball.transform.position;
        ball.GetComponent<Rigidbody>().AddForce(direction * ballSpeed, ForceMode.Impulse);

    }

    // Update is called once per frame
    void Update()
    {
       
        direction = target.position - ball.transform.position;
    }
}
