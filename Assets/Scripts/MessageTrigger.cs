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

    private bool hasShown;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player") || (showOnce && hasShown)) return;

        hasShown = true;
        MESSAGE_BoxManager.Show(message);
    }
}

/// <summary>
/// Needs an interaction key press, unlike the proximity trigger.
/// </summary>
public class MESSAGE_InteractionTrigger : MonoBehaviour
{
    [SerializeField] [TextArea(2, 5)] public string message;

    [SerializeField] public bool showOnce;

    private bool playerInside;
    private bool hasShown;

    private bool CanShow => !showOnce || !hasShown;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;

        playerInside = true;
        if (CanShow) MESSAGE_BoxManager.ShowPrompt();
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;

        playerInside = false;
        MESSAGE_BoxManager.HidePrompt();
    }

    private void Update()
    {
        if (!playerInside || !CanShow || MESSAGE_BoxManager.IsShowingMessage
            || !Keyboard.current.eKey.wasPressedThisFrame) return;

        hasShown = true;
        MESSAGE_BoxManager.HidePrompt();
        MESSAGE_BoxManager.Show(message, OnMessageClosed);
    }

    /// <summary>
    /// The prompt comes back while the player is still inside and the message may show again.
    /// </summary>
    private void OnMessageClosed()
    {
        if (playerInside && CanShow) MESSAGE_BoxManager.ShowPrompt();
    }
}
