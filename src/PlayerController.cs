/*
 * Moves and turns the player through a CharacterController: OnMove reads a Vector2 input and keeps
 * only the sign of each axis, storing a forward or backward direction and a turn step, and
 * FixedUpdate applies whatever was last stored on every physics step until new input replaces it.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public float speed;
    private CharacterController controller;
    private float movementX;
    private float movementY;
    private Vector3 movementDirection;
    private float rotationSpeed;

    void Start () {
        controller = GetComponent<CharacterController>();
    }

    void OnMove(UnityEngine.InputSystem.InputValue movementValue){
        Vector2 movementVector = movementValue.Get<Vector2>();
        movementX = movementVector.x;
        movementY = movementVector.y;

        // Only the sign of y matters, so 0.2 and 1 both give full forward movement; 0 stops it.
        if (movementY > 0f && movementY <= 1f) {
               movementDirection = controller.transform.forward;
               Debug.Log("Move forward" +  movementDirection);

        } else if(movementY >= -1f && movementY < 0f){
               movementDirection = -controller.transform.forward;
               Debug.Log("Move backward" + movementDirection);

        } else{
                movementDirection = new Vector3(0.0f, 0.0f, 0.0f);
        }

           // A positive x turns right by 3 degrees per physics step, a negative x turns left by 3.
           if (movementX > 0f && movementX <= 1f) {
                rotationSpeed = 3.0f;
                Debug.Log("Rotate right.");

            } else if(movementX >= -1f && movementX < 0f){
                rotationSpeed = -3.0f;
                Debug.Log("Rotate left.");

            } else {
                 rotationSpeed = 0.0f;
            }
    }

    void FixedUpdate () {

        // speed is not scaled by time, so the player moves speed units per physics step.
        controller.Move(movementDirection * speed);
        controller.transform.RotateAround(controller.transform.position,Vector3.up, rotationSpeed);
    }
}
