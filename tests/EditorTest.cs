using System;
using System.IO;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh editor in the project's folder, with the project's scripts loaded, and does
/// the editor's part: the menu item, play mode, clicks and frames.
/// </summary>
public abstract class EditorTest
{
    private static readonly string ProjectFolder = FindProjectFolder();

    protected EditorTest()
    {
        Assembly.Load("SpaceCase");
        Engine.Reset();
        Directory.SetCurrentDirectory(ProjectFolder);
    }

    private static string FindProjectFolder()
    {
        string folder = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(folder, "Assets"))) folder = Path.GetDirectoryName(folder);
        return folder;
    }

    protected static Transform BuildMenu()
    {
        Assert.True(EditorApplication.ExecuteMenuItem("SpaceCase/Build Main Menu Scene"));
        return Array.Find(SceneManager.GetActiveScene().GetRootGameObjects(), g => g.name == "MenuCanvas").transform;
    }

    protected static void Click(Transform ui, string path) => ui.Find(path).GetComponent<Button>().onClick.Invoke();

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EditorApplication.Step();
    }
}
