using UnityEngine;

/// <summary>
/// Plays looping ambient music in the main menu.
/// If a scene already contains a MENU_MusicManager it is left alone;
/// otherwise a new one is created automatically when this class is used
/// by MENU_SceneLoader before loading gameplay scenes.
/// </summary>
public class MENU_MusicManager : MonoBehaviour
{
    /// <summary>
    /// The looping clip, loaded by name from a Resources folder.
    /// </summary>
    private const string MusicResource = "MENU_Music";

    private void Awake()
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(MusicResource);
        source.loop = true;
        source.Play();
    }

    public static void EnsureExists()
    {
        // Only one manager should exist, so an existing one, in any scene, is kept.
        var existing = FindFirstObjectByType<MENU_MusicManager>();
        if (existing != null) return;

        GameObject go = new GameObject("MusicManager");
        go.AddComponent<MENU_MusicManager>();
        // Survives scene loads so music continues from the menu into gameplay.
        DontDestroyOnLoad(go);
    }
}
