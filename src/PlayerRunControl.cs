/*
 * Drives a runner in the hurdle race. Each frame it moves forward along z at runSpeed and applies
 * its own gravity, and it allows a jump only while grounded with AllowedToJump set. A trigger
 * tagged Question slows the runner and opens a 15 second question window in a coroutine that works
 * with hurdleQuestionsManager; the correct and wrong answer coroutines close that window early and
 * restore full speed. Triggers tagged death or win stop the runner and show the lose or win panel.
 * resetPLayerFromCheckpoint moves the runner back to a checkpoint chosen by checkpointLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerRunControl : MonoBehaviour
{
    /// <summary>
    /// Besides scaling forward movement, this sets the facing: at 1 the forward vector is (1, 0,
    /// 0).
    /// </summary>
    public float horizontalInput = 1f;
    /// <summary>
    /// Added to velocity.y on each airborne frame, in units per second squared.
    /// </summary>
    private float gravity = -50f;
    public LayerMask groundLayers;

    private CharacterController characterController;
    private Vector3 velocity;
    private bool isGrounded;
    private bool resetPlayer;
    public Animator playerRunning;
    public bool AllowedToJump;

    [HideInInspector]
    public float runSpeed =0.3f;
    [HideInInspector]
    public float jumpSpeed =2f;

    [HideInInspector]
    public float timer = 15f;
    /// <summary>
    /// While this is true, timer counts down each frame and is shown with two decimals.
    /// </summary>
    public bool enabletimer;
    public Vector3 playerPosition;

    public HurdleQuestionsManager hurdleQuestionsManager;
    public TextMeshProUGUI timerText;
    public GameObject winPannel;
    public GameObject losePannel;
    public GameObject player;
    public Animator coorrectAnsAnim;
    public Animator wrongAnsAnim;
    /// <summary>
    /// Handle of the running question window, so the answer coroutines can stop it.
    /// </summary>
    Coroutine questionWindow;

    // Start is called before the first frame update
    void Start()
    {
        // Start position, reused by checkpoint level 1.
        playerPosition = player.transform.position;
        AllowedToJump = false;
        characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Player Moving Left and Right *********************
        transform.forward = new Vector3(Mathf.Abs(horizontalInput), 0f, horizontalInput - 1f);


        // Player Movign Up and Down *************************
        isGrounded = Physics.CheckSphere(transform.position, 0.1f, groundLayers, QueryTriggerInteraction.Ignore);
        // isGrounded comes from a sphere of radius 0.1 at the runner's position, tested against
        // groundLayers with triggers ignored; on landing, the fall speed is set to zero instead of
        // continuing to build.
        if(isGrounded && velocity.y < 0)
        {
            velocity.y = 0;
        }
        else
        {
            velocity.y += gravity * Time.deltaTime;
        }
        // Forward movement and vertical velocity are applied in two separate Move calls each
        // frame.
        characterController.Move(new Vector3(0, 0, horizontalInput) * runSpeed * Time.deltaTime); 

        if(isGrounded && Input.GetKeyDown(KeyCode.Space) && AllowedToJump) 
        {
            playerRunning.SetTrigger("Jump");
            // Jump speed follows v = sqrt(2 * jumpSpeed * -gravity); with 2 and -50 that is
            // sqrt(200), about 14.1 units per second.
            velocity.y += Mathf.Sqrt(jumpSpeed * -2f * gravity);
        }

        if(enabletimer) 
        {
            timer -= Time.deltaTime;
            timerText.text = timer.ToString("0.00");
        }

        characterController.Move(velocity * Time.deltaTime);
    }

    void OnTriggerEnter(Collider collision) 
    {
        if(collision.gameObject.tag == "Question") 
        {
            // A question slows the animation to 0.05 and movement to 2 until the window ends or an
            // answer arrives.
            hurdleQuestionsManager.fullQuestionPannel.SetActive(true);
            playerRunning.speed = 0.05f;
            runSpeed = 2f;
            questionWindow = StartCoroutine(EnableQuestionPannell());
            if(hurdleQuestionsManager.answered)
            {
                StopCoroutine(questionWindow);
            }
            
        }
        // With runSpeed at 0 the runner stops moving forward, but gravity still applies.
        if(collision.gameObject.tag == "death") 
        {
            losePannel.SetActive(true);
            runSpeed = 0f;
        }
        if(collision.gameObject.tag == "win") 
        {
            winPannel.SetActive(true);
            runSpeed = 0f;
        }
    }

    /// <summary>
    /// Shows the current level's question and starts the countdown, then closes it after 15 seconds
    /// unless it is stopped first.
    /// </summary>
    IEnumerator EnableQuestionPannell()
    {
        hurdleQuestionsManager.answered = false;
        enabletimer = true;
        hurdleQuestionsManager.questions[hurdleQuestionsManager.currentLevel].SetActive(true);
        // This is a real-time wait, so the window length does not depend on Time.timeScale.
        yield return new WaitForSecondsRealtime(15f);
        // Getting here means no answer came: jumping stays disabled and full speed 12 returns.
        AllowedToJump = false;
        hurdleQuestionsManager.fullQuestionPannel.SetActive(false);
        playerRunning.speed = 1f;
        runSpeed = 12f;
        hurdleQuestionsManager.questions[hurdleQuestionsManager.currentLevel].SetActive(false);
    }

    public IEnumerator DisableQuestionpannel_WrongAns()
    {
        // The answer ends the 15 second question window.
        StopCoroutine(questionWindow);
        // Freezes the timer display at its current value.
        enabletimer = false;
        // A zero wait still pushes the rest to a later frame.
        yield return new WaitForSeconds(0f);
        wrongAnsAnim.SetTrigger("checkpoint");
        Debug.Log("Wrong ans");
        hurdleQuestionsManager.fullQuestionPannel.SetActive(false);
        playerRunning.speed = 1f;
        runSpeed = 12f;
    }

    public IEnumerator DisableQuestionpannel_CorrectAns()
    {
        // The answer ends the 15 second question window.
        StopCoroutine(questionWindow);
        enabletimer = false;
        yield return new WaitForSeconds(0f);
        coorrectAnsAnim.SetTrigger("checkpoint");
        Debug.Log("correct ans");
        hurdleQuestionsManager.fullQuestionPannel.SetActive(false);
        playerRunning.speed = 1f;
        runSpeed = 12f;
    }

    /// <summary>
    /// Moves the runner back according to checkpointLevel. Level 1 returns to the saved start with
    /// a 15 second timer, levels 2 and 3 go to z 1850 and z 3530 with a 7 second timer, and any
    /// other value does nothing.
    /// </summary>
    public void resetPLayerFromCheckpoint()
    {
        if(hurdleQuestionsManager.checkpointLevel == 1)
        {
            hurdleQuestionsManager.questions[hurdleQuestionsManager.currentLevel].SetActive(false);
            enabletimer = false;
            hurdleQuestionsManager.answered = false; 
            timer = 15f;
            // The CharacterController is switched off around the teleport, because an active
            // controller can override a position written straight to the transform.
            characterController.enabled = false;
            player.transform.position = playerPosition;
            characterController.enabled = true;
            runSpeed = 12f;
            losePannel.SetActive(false);
            
        }
        else if(hurdleQuestionsManager.checkpointLevel == 2)
        {
            // Each branch also hides the current question and clears answered and the timer flag,
            // so the next question trigger starts fresh.
            hurdleQuestionsManager.questions[hurdleQuestionsManager.currentLevel].SetActive(false);
            enabletimer = false;
            hurdleQuestionsManager.answered = false;
            runSpeed = 12f;
            timer = 7f;
            characterController.enabled = false;
            player.transform.position = new Vector3(0f, -0.47f, 1850);
            characterController.enabled = true;
            losePannel.SetActive(false);
        }
        else if(hurdleQuestionsManager.checkpointLevel == 3)
        {
            hurdleQuestionsManager.questions[hurdleQuestionsManager.currentLevel].SetActive(false);
            enabletimer = false;
            hurdleQuestionsManager.answered = false;
            runSpeed = 12f;
            timer = 7f;
            characterController.enabled = false;
            player.transform.position = new Vector3(0f, -0.47f, 3530);
            characterController.enabled = true;
            losePannel.SetActive(false);
        }
    }
}
