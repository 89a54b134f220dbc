/*
 * Checks the editor menu item that builds the main menu scene: the layout it creates, the walk
 * frames and mask sprites it assigns, the drawing order of the canvas children, and the scene's
 * place in the build settings. Running the item twice must leave one copy of each root object and
 * one build entry, and running it with no scene file must log an error and build nothing.
 * GameHudTests drives MENU_GameHUD and MENU_FloatingMasksManager directly in play mode, through
 * the HUD's static setters and icon lookups rather than through a held reference.
 */
using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuItemTests : EditorTest
{
    [Fact]
    public void MenuItemBuildsTheMenuSceneFirstInTheBuild()
    {
        Transform ui = BuildMenu();

        Assert.Equal("S P A C E C A S E", ui.Find("Title").GetComponent<Text>().text);
        Transform buttons = ui.Find("ButtonPanel");
        // Labels are read in child order, so this pins both the text and the order of the buttons.
        Assert.Equal(new[] { "START GAME", "CONTINUE", "SETTINGS", "EXIT" },
            Enumerable.Range(0, buttons.childCount).Select(i => buttons.GetChild(i).GetComponentInChildren<Text>().text));
        Transform settings = ui.Find("SettingsPanel");
        Assert.False(settings.gameObject.activeSelf);
        Assert.NotNull(settings.Find("Btn_BACK").GetComponent<Button>());

        Transform showcase = ui.Find("CharacterShowcase");
        // The frames are read through SerializedObject, as the editor stores them on the
        // component; the still frame appears twice, so the cycle runs still, step 1, still, step
        // 2.
        var frames = new SerializedObject(showcase.Find("CharacterSprite").GetComponent<MENU_CharacterShowcase>()).FindProperty("walkFrames");
        Assert.Equal(new[] { "body-front-still", "body-front-step 1", "body-front-still", "body-front-step 2" },
            Enumerable.Range(0, frames.arraySize).Select(i => frames.GetArrayElementAtIndex(i).objectReferenceValue.name));
        Assert.All(Enumerable.Range(0, 4), i => Assert.NotNull(showcase.Find("MaskIcon_" + i).GetComponent<Image>().sprite));

        // A canvas draws its children in sibling order, so Starfield as the first child sits
        // behind everything and FadeOverlay as the last covers everything.
        Assert.Equal("Starfield", ui.GetChild(0).gameObject.name);
        Assert.Equal("FadeOverlay", ui.GetChild(ui.childCount - 1).gameObject.name);
        // Index 0 in the build settings is the scene a player build loads first.
        Assert.Equal("Assets/Scenes/MENU_MainMenu.unity", EditorBuildSettings.scenes[0].path);
    }

    [Fact]
    public void SecondBuildCleansTheFirst()
    {
        BuildMenu();
        BuildMenu();

        // Exactly these three roots after two builds means the second run removed the first run's
        // objects instead of adding a second set.
        Assert.Equal(new[] { "Main Camera", "EventSystem", "MenuCanvas" },
            SceneManager.GetActiveScene().GetRootGameObjects().Select(g => g.name));
        Assert.Single(EditorBuildSettings.scenes);
    }

    [Fact]
    public void MissingSceneFileIsLoggedAndNothingIsBuilt()
    {
        // A new empty temporary folder has no Assets folder, so the scene path, which the error
        // message shows as relative, cannot be found.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        var console = new StringWriter();
        TextWriter standardOut = Console.Out;
        // Console output is captured so the logged error can be checked; the finally block
        // restores standard output even if the menu item throws.
        Console.SetOut(console);
        try
        {
            EditorApplication.ExecuteMenuItem("SpaceCase/Build Main Menu Scene");
        }
        finally
        {
            Console.SetOut(standardOut);
        }

        Assert.Contains("Error: MENU: Scene file not found at Assets/Scenes/MENU_MainMenu.unity", console.ToString());
        Assert.Empty(SceneManager.GetActiveScene().GetRootGameObjects());
        Assert.Empty(EditorBuildSettings.scenes);
    }
}

public class GameHudTests : EditorTest
{
    private static MENU_GameHUD OpenHud()
    {
        EditorApplication.isPlaying = true;
        // The HUD is created after play mode starts; the tests then reach it only through the
        // static members of MENU_GameHUD.
        return new GameObject("HUD").AddComponent<MENU_GameHUD>();
    }

    private static float Fill(MENU_GameHUD hud, string bar) => ((RectTransform)hud.transform.Find(bar + "/Fill")).anchorMax.x;

    [Fact]
    public void BarsShowTheStatsClampedToZeroToOne()
    {
        MENU_GameHUD hud = OpenHud();
        MENU_GameHUD.SetHealth(1.5f);
        MENU_GameHUD.SetOxygen(-0.2f);
        MENU_GameHUD.SetHunger(0.4f);
        // After one frame, 1.5 is expected to show clamped to 1 and -0.2 clamped to 0, while 0.4
        // passes through unchanged.
        Frames(1);

        Assert.Equal(1f, Fill(hud, "HealthBar"));
        Assert.Equal(0f, Fill(hud, "OxygenBar"));
        Assert.Equal(0.4f, Fill(hud, "HungerBar"));
    }

    [Fact]
    public void UnlockMaskShowsItsSpriteInWhiteAndBadIndicesOrNoHudChangeNothing()
    {
        MENU_GameHUD hud = OpenHud();
        Sprite mask = AssetDatabase.LoadAssetAtPath<Sprite>("Assets/Sprites/yellow mask-enginer mask.png");
        // Slot 2 gets a known sprite so that unlocking it can be checked by object identity.
        new SerializedObject(hud).FindProperty("maskIconSprites").GetArrayElementAtIndex(2).objectReferenceValue = mask;
        Color locked = MENU_GameHUD.GetMaskIconImage(1).color;

        MENU_GameHUD.UnlockMask(2);
        // Indices 4 and -1 fall outside the four slots 0 to 3, so these calls must change nothing
        // and must not throw.
        MENU_GameHUD.UnlockMask(4);
        MENU_GameHUD.UnlockMask(-1);

        Assert.Same(mask, MENU_GameHUD.GetMaskIconImage(2).sprite);
        Assert.Equal(Color.white, MENU_GameHUD.GetMaskIconImage(2).color);
        Assert.NotEqual(Color.white, locked);
        Assert.All(new[] { 0, 1, 3 }, i => Assert.Equal(locked, MENU_GameHUD.GetMaskIconImage(i).color));
        Assert.Null(MENU_GameHUD.GetMaskIconImage(4));

        // Once the HUD is destroyed, lookups return null and UnlockMask must run without a HUD
        // present.
        UnityEngine.Object.DestroyImmediate(hud.gameObject);
        Assert.Null(MENU_GameHUD.GetMaskIconImage(2));
        MENU_GameHUD.UnlockMask(2);
    }

    [Fact]
    public void FloatingMaskIconsCircleTheirPlacesEachInItsOwnPhase()
    {
        EditorApplication.isPlaying = true;
        RectTransform[] icons = Enumerable.Range(0, 4).Select(i => new GameObject("Icon").AddComponent<RectTransform>()).ToArray();
        new GameObject("Masks").AddComponent<MENU_FloatingMasksManager>().Initialize(icons);
        Vector2[] before = icons.Select(icon => icon.anchoredPosition).ToArray();
        Frames(10);

        // Every icon must have moved, all four positions must differ because each icon has its own
        // phase, and each must stay within a Manhattan distance of 1 to 40 from its place.
        Assert.All(Enumerable.Range(0, 4), i => Assert.NotEqual(before[i], icons[i].anchoredPosition));
        Assert.Equal(4, icons.Select(icon => icon.anchoredPosition).Distinct().Count());
        Assert.All(icons, icon => Assert.InRange(Math.Abs(icon.anchoredPosition.x) + Math.Abs(icon.anchoredPosition.y), 1f, 40f));
    }
}
