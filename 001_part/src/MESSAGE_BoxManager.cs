using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Singleton that renders a dialogue box.
/// </summary>
public class MESSAGE_BoxManager : MonoBehaviour
{
    /// <summary>
    /// Static, so any script can ask whether a dialogue is open, for example to block input.
    /// </summary>
    public static bool IsShowingMessage { get; private set; }

    /// <summary>
    /// onDismiss is optional and may be null when nothing needs to happen on close.
    /// </summary>
    public static void Show(string message, Action onDismiss = null)
    {
    }
    public static void Hide()
    {
    }
    /// <summary>
    /// The prompt is separate from the dialogue box and has its own hide call.
    /// </summary>
    public static void ShowPrompt(string text = "Press [E] to interact")
    {
    }
    public static void HidePrompt()
    {
    }
}
