/*
 * Exercises the message box and its two triggers in play mode. MESSAGE_BoxManager is driven
 * through static calls, and its message box and its interact prompt are separate children that
 * show and hide independently; the tests read them back by finding the manager in the scene. The
 * proximity trigger shows its message when a Player-tagged collider enters. The interaction
 * trigger shows the prompt on entry and opens its message on E.
 */
using UnityEditor;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class MessageTests : EditorTest
{
    public MessageTests()
    {
        EditorApplication.isPlaying = true;
        // The box's state is static: close what an earlier test left open.
        MESSAGE_BoxManager.Hide();
        MESSAGE_BoxManager.HidePrompt();
    }

    private static Transform Box => Object.FindFirstObjectByType<MESSAGE_BoxManager>().transform;
    /// <summary>
    /// Returns null while the box is hidden, so a closed box can be checked with Assert.Null.
    /// </summary>
    private static string ShownMessage => Box.Find("Box").gameObject.activeSelf ? Box.Find("Box/Message").GetComponent<Text>().text : null;
    private static bool PromptShown => Box.Find("Prompt").gameObject.activeSelf;

    private static void PressE()
    {
        Keyboard.current.eKey.Press();
        Frames(1);
    }

    private static Collider2D Body(string tag)
    {
        // The tag is what decides whether a trigger reacts; the collider only supplies the
        // argument type that the trigger handlers take.
        var body = new GameObject(tag) { tag = tag };
        return body.AddComponent<Collider2D>();
    }

    [Fact]
    public void EClosesTheMessageRunningOnDismissOnceAndThePromptStandsApart()
    {
        int dismissed = 0;
        MESSAGE_BoxManager.ShowPrompt();
        MESSAGE_BoxManager.Show("Hull breach", () => dismissed++);
        Frames(1);
        Assert.True(MESSAGE_BoxManager.IsShowingMessage);
        Assert.Equal("Hull breach", ShownMessage);

        // E closes the message and runs onDismiss; the extra Hide afterwards must not run it
        // again, so dismissed stays at 1.
        PressE();
        MESSAGE_BoxManager.Hide();

        Assert.False(MESSAGE_BoxManager.IsShowingMessage);
        Assert.Null(ShownMessage);
        Assert.Equal(1, dismissed);
        // The prompt stays up after the message closes, so the two are shown and hidden
        // separately.
        Assert.Equal("Press [E] to interact", Box.Find("Prompt").GetComponent<Text>().text);
        Assert.True(PromptShown);
        MESSAGE_BoxManager.HidePrompt();
        Assert.False(PromptShown);
    }

    [Fact]
    public void ProximityTriggerShowsItsMessageToThePlayerOnlyOnceWithShowOnce()
    {
        var once = new GameObject("Sign").AddComponent<MESSAGE_ProximityTrigger>();
        once.message = "Airlock ahead";
        once.showOnce = true;
        var always = new GameObject("Sign").AddComponent<MESSAGE_ProximityTrigger>();
        always.message = "Mind the gap";

        // SendMessage calls the trigger handler directly, as a physics contact would; an Untagged
        // collider must show nothing.
        once.gameObject.SendMessage("OnTriggerEnter2D", Body("Untagged"));
        Assert.False(MESSAGE_BoxManager.IsShowingMessage);
        once.gameObject.SendMessage("OnTriggerEnter2D", Body("Player"));
        Assert.Equal("Airlock ahead", ShownMessage);
        MESSAGE_BoxManager.Hide();
        // With showOnce set, a second entry by the player shows nothing.
        once.gameObject.SendMessage("OnTriggerEnter2D", Body("Player"));
        Assert.Null(ShownMessage);

        always.gameObject.SendMessage("OnTriggerEnter2D", Body("Player"));
        MESSAGE_BoxManager.Hide();
        // Without showOnce, the same message shows again on every entry.
        always.gameObject.SendMessage("OnTriggerEnter2D", Body("Player"));
        Assert.Equal("Mind the gap", ShownMessage);
    }

    [Fact]
    public void InteractionTriggerPromptsInsideOpensWithEAndShowsOnceWithShowOnce()
    {
        var trigger = new GameObject("Console").AddComponent<MESSAGE_InteractionTrigger>();
        trigger.message = "Oxygen low";
        Collider2D player = Body("Player");

        // Pressing E outside the trigger opens nothing.
        PressE();
        Assert.False(MESSAGE_BoxManager.IsShowingMessage);
        trigger.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.True(PromptShown);
        // Inside the trigger, E swaps the prompt for the message; the next E closes the message
        // and brings the prompt back.
        PressE();
        Assert.Equal("Oxygen low", ShownMessage);
        Assert.False(PromptShown);
        PressE();
        Assert.Null(ShownMessage);
        Assert.True(PromptShown);

        // While an unrelated message is open, E only closes it; the trigger does not open its own
        // message in the same press.
        MESSAGE_BoxManager.Show("Other");
        PressE();
        Assert.Null(ShownMessage);

        trigger.gameObject.SendMessage("OnTriggerExit2D", player);
        Assert.False(PromptShown);
        PressE();
        Assert.Null(ShownMessage);

        // The message was already shown once, so with showOnce set, re-entering gives no prompt
        // and E opens nothing.
        trigger.showOnce = true;
        trigger.gameObject.SendMessage("OnTriggerEnter2D", player);
        Assert.False(PromptShown);
        PressE();
        Assert.Null(ShownMessage);
    }
}
