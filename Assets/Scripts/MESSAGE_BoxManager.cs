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

    private static Action dismissAction;
    /// <summary>
    /// The frame the message opened in, so the key press that opened it does not also close it.
    /// </summary>
    private static int shownFrame;

    private GameObject box;
    private Text messageText;
    private Text promptText;

    /// <summary>
    /// The one box: the one in the scene, else a new one made on first use.
    /// </summary>
    private static MESSAGE_BoxManager Instance()
    {
        var existing = FindFirstObjectByType<MESSAGE_BoxManager>();
        if (existing != null) return existing;

        return new GameObject("MessageBox").AddComponent<MESSAGE_BoxManager>();
    }

    private void Awake()
    {
        Canvas canvas = gameObject.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.sortingOrder = 10;

        box = MENU_UIFactory.CreatePanel(transform, "Box", new Vector2(0.1f, 0.05f), new Vector2(0.9f, 0.3f),
                                         MENU_UIFactory.SpaceDarkBg);
        messageText = MENU_UIFactory.CreateText(box.transform, "Message", "", 24,
                                                TextAnchor.MiddleCenter, MENU_UIFactory.TextWhite);
        box.SetActive(false);

        promptText = MENU_UIFactory.CreateText(transform, "Prompt", "", 20,
                                               TextAnchor.MiddleCenter, MENU_UIFactory.AccentCyan);
        RectTransform promptRT = promptText.GetComponent<RectTransform>();
        promptRT.anchorMin = new Vector2(0.3f, 0.32f);
        promptRT.anchorMax = new Vector2(0.7f, 0.38f);
        promptText.gameObject.SetActive(false);
    }

    /// <summary>
    /// E closes an open message. After every Update, so that the press that closes a message is not also
    /// taken by a trigger to open one.
    /// </summary>
    private void LateUpdate()
    {
        if (IsShowingMessage && Time.frameCount != shownFrame && Keyboard.current.eKey.wasPressedThisFrame)
        {
            Hide();
        }
    }

    /// <summary>
    /// onDismiss is optional and may be null when nothing needs to happen on close.
    /// </summary>
    public static void Show(string message, Action onDismiss = null)
    {
        MESSAGE_BoxManager manager = Instance();
        manager.messageText.text = message;
        manager.box.SetActive(true);
        IsShowingMessage = true;
        dismissAction = onDismiss;
        shownFrame = Time.frameCount;
    }
    /// <summary>
    /// onDismiss is cleared before it runs, so it runs once even if it opens another message.
    /// </summary>
    public static void Hide()
    {
        Instance().box.SetActive(false);
        IsShowingMessage = false;
        Action onDismiss = dismissAction;
        dismissAction = null;
        onDismiss?.Invoke();
    }
    /// <summary>
    /// The prompt is separate from the dialogue box and has its own hide call.
    /// </summary>
    public static void ShowPrompt(string text = "Press [E] to interact")
    {
        MESSAGE_BoxManager manager = Instance();
        manager.promptText.text = text;
        manager.promptText.gameObject.SetActive(true);
    }
    public static void HidePrompt()
    {
        Instance().promptText.gameObject.SetActive(false);
    }
}
