/*
 * Moves this object by the first touch's drag on each frame the touch moves, scaled by 0.25; a
 * vertical drag changes both y and z by the same amount.
 */
using UnityEngine;

public class DragFingerMove : MonoBehaviour
{
    private float moveSpeed = 0.25f;
    private Touch touch;
    
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Moved)
            {
                // Example: a drag delta of (4, 8) adds 1 to x and 2 to both y and z.
                transform.position = new Vector3(transform.position.x + touch.deltaPosition.x * moveSpeed,transform.position.y + touch.deltaPosition.y * moveSpeed, transform.position.z + touch.deltaPosition.y * moveSpeed);
                
            }
            
        }
    }
}
