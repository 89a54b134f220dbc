using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// World units a second at full input.
    /// </summary>
    [SerializeField] private float moveSpeed = 5f;
    private Vector2 moveInput;

    /// <summary>
    /// Bound as an Input System callback receiving the action context.
    /// </summary>
    public void Move(InputAction.CallbackContext context) {
        // A cancelled action carries zero, which stops the player.
        moveInput = context.ReadValue<Vector2>();
    }

    private void Update() {
        transform.position += (Vector3)(moveInput * (moveSpeed * Time.deltaTime));
    }
}
