using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Proximity-based trigger that auto-fires a dialogue box when the player
/// walks in range — no key press needed.
/// </summary>
public class MESSAGE_ProximityTrigger : MonoBehaviour
{
    /// <summary>
    /// The text area shows 2 to 5 lines in the inspector.
    /// </summary>
    [SerializeField] [TextArea(2, 5)] public string message;

    /// <summary>
    /// When set, the message should fire only on the first approach.
    /// </summary>
    [SerializeField] public bool showOnce;
}

/// <summary>
/// Needs an interaction key press, unlike the proximity trigger.
/// </summary>
public class MESSAGE_InteractionTrigger : MonoBehaviour
{
    [SerializeField] [TextArea(2, 5)] public string message;

    [SerializeField] public bool showOnce;
}
