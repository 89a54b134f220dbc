using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Utility for loading scenes.
/// </summary>
public class MENU_SceneLoader : MonoBehaviour
{
    [SerializeField] private CanvasGroup fadeOverlay;

    public static void LoadScene(string sceneName)
    {
        // Music must exist before the old scene unloads, otherwise playback would break on the
        // switch.
        MENU_MusicManager.EnsureExists();

        // Single mode replaces every loaded scene rather than adding to them.
        SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
    }

    /// <summary>
    /// Convenience: load Main Menu from within a gameplay scene (e.g. pause-menu button).
    /// </summary>
    public static void LoadMainMenu()
    {
        LoadScene("Main Menu");
    }
}
