using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Handles all main-menu button interactions.
///
/// START GAME  → loads the gameplay scene.
/// CONTINUE    → lets the player re-enter the ship.
/// SETTINGS    → toggles the settings panel overlay.
/// EXIT        → quits the application (or stops play-mode in the editor).
/// </summary>
public class MENU_MenuController : MonoBehaviour
{
    [SerializeField] private Button startGameButton;
    [SerializeField] private Button continueGameButton;
    [SerializeField] private Button settingsButton;
    [SerializeField] private Button exitButton;
    [SerializeField] private GameObject settingsPanel;

    /// <summary>
    /// Wires the buttons and the panel that the menu item set on this controller.
    /// </summary>
    private void Start()
    {
        SetupButtons(startGameButton, continueGameButton, settingsButton, exitButton, settingsPanel);
    }

    public void SetupButtons(Button start, Button cont, Button settings, Button exit, GameObject settingsPnl)
    {
        settingsPanel = settingsPnl;

        if (start != null) start.onClick.AddListener(OnStartGame);
        if (cont != null) cont.onClick.AddListener(OnContinueGame);
        if (settings != null) settings.onClick.AddListener(OnSettings);
        if (exit != null) exit.onClick.AddListener(OnExit);
    }
    public void OnStartGame()
    {
        MENU_SceneLoader.LoadScene("SpaceShip");
    }
    public void OnContinueGame()
    {
        MENU_SceneLoader.LoadScene("SpaceShip");
    }
    public void OnSettings()
    {
        if (settingsPanel != null)
        {
            settingsPanel.SetActive(!settingsPanel.activeSelf);
        }
    }
    public void OnExit()
    {
#if UNITY_EDITOR
        UnityEditor.EditorApplication.isPlaying = false;
#else
        Application.Quit();
#endif
    }
}
