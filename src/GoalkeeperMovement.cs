using UnityEngine;

public class GoalkeeperMovement : MonoBehaviour
{

    [SerializeField]
    private float keeperSpeed;
    private CharacterController controller;
    
    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The clamp bounds the per-frame step, not the keeper's position; the input is negated to
        // match the camera view.
        float horrizontalInput = Mathf.Clamp(Input.GetAxis("Horizontal") * -keeperSpeed * Time.deltaTime, -28f, 28f);
        Vector3 move = new Vector3(horrizontalInput, 0, 0);
        controller.Move(move);
    }
}
