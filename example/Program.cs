// The start: does the Unity editor's part for the game's scripts, on the stand-in in stubs/. One host action a
// line from standard input: menu PATH, play, click LABEL, wait SECONDS, show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;

// The editor has the project's scripts loaded, with their menu items.
Assembly.Load("SpaceCase");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    switch (words[0])
    {
        case "menu":
            if (!EditorApplication.ExecuteMenuItem(argument)) Console.WriteLine("No menu item: " + argument);
            break;
        case "play":
            // The editor runs the first frame at once, before anything can be clicked.
            EditorApplication.isPlaying = true;
            EditorApplication.Step();
            break;
        case "click":
            // As the event system does for a click on an active button.
            Button button = Shown().Select(t => t.GetComponent<Button>())
                .FirstOrDefault(b => b != null && b.GetComponentInChildren<Text>()?.text == argument);
            if (button != null) button.onClick.Invoke();
            else Console.WriteLine("No active button reads: " + argument);
            break;
        case "wait":
            if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Console.WriteLine("Not a number of seconds: " + argument);
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) EditorApplication.Step();
            break;
        case "show":
            Show();
            break;
        default:
            Console.WriteLine("Unknown action: " + line);
            break;
    }
}

// The active objects of the loaded scene, each before its children.
static Transform[] Shown() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()
    .SelectMany(g => Tree(g.transform)).ToArray();

static Transform[] Tree(Transform t) => !t.gameObject.activeSelf ? new Transform[0]
    : Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))).Prepend(t).ToArray();

static void Show()
{
    Console.WriteLine("Scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + (EditorApplication.isPlaying ? " (playing)" : ""));
    foreach (Transform t in Shown())
    {
        int depth = 0;
        for (Transform p = t.parent; p != null; p = p.parent) depth++;
        string details = "";
        if (t.GetComponent<Text>() is Text text) details += $" text \"{text.text}\"";
        if (t.GetComponent<Image>() is Image image && image.sprite != null) details += " sprite " + image.sprite.name;
        if (t.GetComponent<AudioSource>() is AudioSource audio) details += $" audio {audio.clip?.name}{(audio.isPlaying ? " playing" : "")}{(audio.loop ? " looping" : "")}";
        if (t is RectTransform rt) details += $" at {Format(rt.anchorMin)}+{Format(rt.anchoredPosition)}";
        Console.WriteLine(new string(' ', 2 * depth + 2) + t.gameObject.name + details);
    }
}

static string Format(Vector2 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", v.x, v.y);
