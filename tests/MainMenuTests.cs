/*
 * Drives the built main menu in play mode: the settings toggle, the start and exit buttons, the
 * character walk cycle with its floating masks, and the starfield drift. PlayMenu orders the steps
 * the button tests need: build the scene, enter play mode, then run one frame before any click.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : EditorTest
{
    private static Transform PlayMenu()
    {
        Transform ui = BuildMenu();
        EditorApplication.isPlaying = true;
        // One frame lets the menu's components update once before the caller clicks or reads them.
        Frames(1);
        return ui;
    }

    [Fact]
    public void SettingsTogglesThePanelAndBackHidesIt()
    {
        Transform ui = PlayMenu();
        GameObject panel = ui.Find("SettingsPanel").gameObject;

        Click(ui, "ButtonPanel/Btn_SETTINGS");
        Assert.True(panel.activeSelf);
        Click(ui, "SettingsPanel/Btn_BACK");
        Assert.False(panel.activeSelf);
        // Two clicks in a row leave the panel hidden, so the settings button toggles the panel
        // rather than only showing it.
        Click(ui, "ButtonPanel/Btn_SETTINGS");
        Click(ui, "ButtonPanel/Btn_SETTINGS");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void StartGameLoadsTheShipWithOneMusicManagerPlaying()
    {
        Click(PlayMenu(), "ButtonPanel/Btn_START_GAME");

        Assert.Equal("SpaceShip", SceneManager.GetActiveScene().name);
        GameObject music = Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects());
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop);
        Assert.Equal("MENU_Music", source.clip.name);

        // Loading the ship scene again must keep the very same single music object, so no second
        // music manager appears.
        MENU_SceneLoader.LoadScene("SpaceShip");
        Assert.Same(music, Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects()));
    }

    [Fact]
    public void ExitStopsPlayMode()
    {
        Click(PlayMenu(), "ButtonPanel/Btn_EXIT");

        Assert.False(EditorApplication.isPlaying);
    }

    [Fact]
    public void ShowcaseWalksThroughItsFramesAndItsMasksFloat()
    {
        Transform showcase = BuildMenu().Find("CharacterShowcase");
        Image body = showcase.Find("CharacterSprite").GetComponent<Image>();
        var mask = (RectTransform)showcase.Find("MaskIcon_0");
        EditorApplication.isPlaying = true;

        var shown = new List<string>();
        // Only sprite changes are recorded, so a sprite held for many frames counts once; the loop
        // ends at five entries or after 100 frames.
        for (int i = 0; i < 100 && shown.Count < 5; i++)
        {
            Frames(1);
            if (shown.LastOrDefault() != body.sprite.name) shown.Add(body.sprite.name);
        }

        Assert.Equal(new[] { "body-front-still", "body-front-step 1", "body-front-still", "body-front-step 2", "body-front-still" }, shown);
        Assert.NotEqual(Vector2.zero, mask.anchoredPosition);
    }

    [Fact]
    public void StarsDriftAtTheirOwnSpeedsAndWrapAround()
    {
        Transform field = PlayMenu().Find("Starfield");
        RectTransform[] stars = Enumerable.Range(0, field.childCount).Select(i => (RectTransform)field.GetChild(i)).ToArray();
        Assert.NotEmpty(stars);
        Assert.All(stars, star => Assert.NotNull(star.GetComponent<Image>()));
        // At x 0.0005, the first star is one small step from the left edge, so five frames of
        // leftward drift carry it past zero and it wraps to between 0.9 and 1.
        stars[0].anchorMin = stars[0].anchorMax = new Vector2(0.0005f, 0.5f);
        float[] before = stars.Select(star => star.anchorMin.x).ToArray();
        Frames(5);

        Assert.InRange(stars[0].anchorMin.x, 0.9f, 1f);
        // Each step is the position before minus the position after, so leftward drift is
        // positive; stars that wrapped give a negative step and are filtered out, and Skip(1)
        // drops the moved first star, hence before[i + 1].
        float[] moved = stars.Skip(1).Select((star, i) => before[i + 1] - star.anchorMin.x).Where(step => step > 0f).ToArray();
        // A spread above 0.001 between the largest and smallest step shows the stars do not share
        // one speed.
        Assert.True(moved.Max() - moved.Min() > 0.001f);
    }
}
