using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Bound as an Input System callback receiving the action context.
    /// </summary>
    public void Move(InputAction.CallbackContext context) {
    }
}
