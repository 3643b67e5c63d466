/*
 * Moves the locally owned keeper sideways from the horizontal input axis through its
 * CharacterController; on other clients' copies the controller is never fetched and Update returns
 * early.
 */
using UnityEngine;
using Photon.Pun;

public class KeeperMovement : MonoBehaviour
{
    private PhotonView pv;
    [SerializeField]
    private float keeperSpeed;


    CharacterController controller;

    void Awake()
    {
        pv = GetComponent<PhotonView>();
    }
    void Start()
    {
        if(pv.IsMine)
        {
            controller = GetComponent<CharacterController>();
        }

    }

    
    void Update()
    {
        if (pv.IsMine == false)
        {
            return;
        }
        Movement();
    }

    void Movement()
    {
        // Input is negated, so pressing right moves the keeper toward negative x. The clamp limits
        // one frame's step, not the position: axis 1, speed 10 and deltaTime 0.02 give -0.2.
        float x = Mathf.Clamp(Input.GetAxis("Horizontal") * -keeperSpeed * Time.deltaTime, -28f, 28f);
        Vector3 keeperMove = new Vector3(x, 0, 0);
        controller.Move(keeperMove);
    }
}
