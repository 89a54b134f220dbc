/*
 * Rebuilds the main menu scene from an editor menu command. It opens the existing scene file,
 * deletes every root object except tagged cameras, then creates the event system and an overlay
 * canvas. The canvas holds the fade layer, starfield, title, button column, hidden settings panel
 * and an animated character showcase. References between components are written through
 * SerializedObject by field name, so they are stored in the scene when it is saved. After saving,
 * the scene path is put first in Build Settings unless it is already listed there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.IO;

/// <summary>
/// Editor tool that builds the entire main menu scene programmatically.
/// Run via: SpaceCase > Build Main Menu Scene
/// </summary>
public class MENU_SceneBootstrapper
{
    /// <summary>
    /// The same project-relative path is used for the disk check, for opening the scene and for the
    /// Build Settings entry.
    /// </summary>
    private const string ScenePath = "Assets/Scenes/MENU_MainMenu.unity";

    /// <summary>
    /// MenuItem exposes this static method under the SpaceCase editor menu; running it again
    /// rebuilds the scene from scratch each time.
    /// </summary>
    [MenuItem("SpaceCase/Build Main Menu Scene")]
    public static void BuildMenuScene()
    {
        // ── Open the scene ──
        if (!File.Exists(ScenePath))
        {
            // The scene file is never created here, so a missing file stops the whole build before
            // anything is touched.
            Debug.LogError("MENU: Scene file not found at " + ScenePath + ". Please ensure MENU_MainMenu.unity exists.");
            return;
        }

        // Single mode replaces the open scenes, so every object created below lands in this scene.
        var scene = EditorSceneManager.OpenScene(ScenePath, OpenSceneMode.Single);

        // ── Clean existing objects (keep only Main Camera) ──
        GameObject existingCamera = null;
        // Only root objects are checked; children are removed with their parents. Every object
        // that has both the MainCamera tag and a Camera is left alone, and the variable ends up
        // holding the last such object.
        foreach (var go in scene.GetRootGameObjects())
        {
            // Both conditions are required, so an object tagged MainCamera but lacking a Camera is
            // deleted.
            if (go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null)
            {
                existingCamera = go;
            }
            else
            {
                // DestroyImmediate is used because Destroy is not allowed outside play mode.
                Object.DestroyImmediate(go);
            }
        }

        // ── Camera setup ──
        if (existingCamera == null)
        {
            // A camera is only built when none survived the cleanup; a kept camera's settings are
            // not changed.
            existingCamera = new GameObject("Main Camera");
            existingCamera.tag = "MainCamera";
            var cam = existingCamera.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 5f;
            cam.backgroundColor = MENU_UIFactory.SpaceDarkBg;
            cam.clearFlags = CameraClearFlags.SolidColor;
            // Depth -1 places this camera before cameras with the default depth of 0.
            cam.depth = -1;
            cam.targetDisplay = 0;
            existingCamera.AddComponent<AudioListener>();
        }

        // ── EventSystem ──
        // The project may use the new InputSystemUIInputModule
        // Check if it exists in the project first
        var eventSys = new GameObject("EventSystem");
        // A new EventSystem is always added, because any earlier one was deleted during cleanup.
        eventSys.AddComponent<EventSystem>();

        // Try to find InputSystemUIInputModule type in loaded assemblies
        var inputModuleType = System.Type.GetType("UnityEngine.InputSystem.UI.InputSystemUIInputModule, Unity.InputSystem");
        if (inputModuleType != null)
        {
            // The non-generic AddComponent is needed because the type is only known at run time.
            eventSys.AddComponent(inputModuleType);
        }
        else
        {
            eventSys.AddComponent<StandaloneInputModule>();
        }

        // ── Canvas setup ──
        var canvasGO = new GameObject("MenuCanvas");
        var canvas = canvasGO.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.sortingOrder = 0;

        var scaler = canvasGO.AddComponent<CanvasScaler>();
        // With reference 1920x1080 and match 0.5, the scale is the logarithmic average of the
        // width and height ratios. At 1920x1200 the ratios are 1 and about 1.111, giving a scale
        // of about 1.054.
        scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        scaler.referenceResolution = new Vector2(1920, 1080);
        scaler.matchWidthOrHeight = 0.5f;
        canvasGO.AddComponent<GraphicRaycaster>();
        // The loader's fade reference is filled in just below, once the overlay exists.
        var loader = canvasGO.AddComponent<MENU_SceneLoader>();

        // ── Fade Overlay ──
        var fadePanel = MENU_UIFactory.CreatePanel(canvasGO.transform, "FadeOverlay",
            Vector2.zero, Vector2.one, Color.black);
        var fadeGroup = fadePanel.AddComponent<CanvasGroup>();
        // The overlay starts fully transparent and lets clicks through, so the menu stays usable
        // until a fade raises its alpha.
        fadeGroup.alpha = 0f;
        fadeGroup.blocksRaycasts = false;
        fadeGroup.interactable = false;
        // It is moved last again after all other children are added, since each later child would
        // otherwise draw over it.
        fadePanel.transform.SetAsLastSibling();

        var serializedLoader = new SerializedObject(loader);
        // The string must match the serialized field name on MENU_SceneLoader. FindProperty
        // returns null for an unknown name, and this line would then throw.
        serializedLoader.FindProperty("fadeOverlay").objectReferenceValue = fadeGroup;
        // Without Undo, these edits leave no undo entry.
        serializedLoader.ApplyModifiedPropertiesWithoutUndo();

        // ── Starfield ──
        var starGO = new GameObject("Starfield");
        starGO.transform.SetParent(canvasGO.transform, false);
        // Adding a RectTransform replaces the plain Transform so the object can stretch with the
        // canvas anchors.
        var starRT = starGO.AddComponent<RectTransform>();
        starRT.anchorMin = Vector2.zero;
        starRT.anchorMax = Vector2.one;
        starRT.offsetMin = Vector2.zero;
        starRT.offsetMax = Vector2.zero;
        starGO.AddComponent<MENU_StarfieldBackground>();
        // In an overlay canvas, sibling order is draw order, so moving it first puts the starfield
        // behind every other element.
        starGO.transform.SetAsFirstSibling();

        // ── Dark overlay for readability ──
        var overlayPanel = MENU_UIFactory.CreatePanel(canvasGO.transform, "DarkOverlay",
            Vector2.zero, Vector2.one,
            new Color(0.01f, 0.005f, 0.04f, 0.4f));
        // The full-screen dim layer would otherwise catch clicks meant for the buttons beneath it.
        overlayPanel.GetComponent<Image>().raycastTarget = false;

        // ── Title ──
        var titleText = MENU_UIFactory.CreateText(canvasGO.transform, "Title", "S P A C E C A S E",
            64, TextAnchor.MiddleCenter, MENU_UIFactory.TitleCyan);
        var titleRT = titleText.GetComponent<RectTransform>();
        // Anchors are fractions of the canvas and the offsets are zero, so the rect is exactly the
        // anchor box. At the 1920x1080 reference this is about 1536 by 184 units.
        titleRT.anchorMin = new Vector2(0.1f, 0.78f);
        titleRT.anchorMax = new Vector2(0.9f, 0.95f);
        titleRT.offsetMin = Vector2.zero;
        titleRT.offsetMax = Vector2.zero;

        // Outline draws offset copies of the text at effectDistance to give the title a blue edge.
        var titleShadow = titleText.gameObject.AddComponent<Outline>();
        titleShadow.effectColor = new Color(0.2f, 0.6f, 1f, 0.5f);
        titleShadow.effectDistance = new Vector2(2, -2);

        // ── Subtitle ──
        var subtitle = MENU_UIFactory.CreateText(canvasGO.transform, "Subtitle", "~ Escape the Station ~",
            26, TextAnchor.MiddleCenter, MENU_UIFactory.SubtitleColor);
        var subRT = subtitle.GetComponent<RectTransform>();
        subRT.anchorMin = new Vector2(0.2f, 0.72f);
        subRT.anchorMax = new Vector2(0.8f, 0.8f);
        subRT.offsetMin = Vector2.zero;
        subRT.offsetMax = Vector2.zero;

        // ── Button Panel ──
        var btnPanel = new GameObject("ButtonPanel");
        btnPanel.transform.SetParent(canvasGO.transform, false);
        var btnPanelRT = btnPanel.AddComponent<RectTransform>();
        btnPanelRT.anchorMin = new Vector2(0.08f, 0.15f);
        btnPanelRT.anchorMax = new Vector2(0.42f, 0.68f);
        btnPanelRT.offsetMin = Vector2.zero;
        btnPanelRT.offsetMax = Vector2.zero;

        var layoutGroup = btnPanel.AddComponent<VerticalLayoutGroup>();
        layoutGroup.spacing = 16;
        layoutGroup.childAlignment = TextAnchor.MiddleCenter;
        // Width is driven and force-expanded, so each button fills the panel width minus padding.
        // At the reference size that is 0.34 × 1920 − 80 ≈ 573 units. Height is left to each
        // child.
        layoutGroup.childControlWidth = true;
        layoutGroup.childControlHeight = false;
        layoutGroup.childForceExpandWidth = true;
        layoutGroup.childForceExpandHeight = false;
        layoutGroup.padding = new RectOffset(40, 40, 20, 20);

        // Only the 60-unit height matters, because the layout group does not control child height.
        var btnSize = new Vector2(0, 60); // width is driven by the layout
        var newGameBtn  = MENU_UIFactory.CreateMenuButton(btnPanel.transform, "START GAME", btnSize);
        var continueBtn = MENU_UIFactory.CreateMenuButton(btnPanel.transform, "CONTINUE",  btnSize);
        var settingsBtn = MENU_UIFactory.CreateMenuButton(btnPanel.transform, "SETTINGS",  btnSize);
        var exitBtn     = MENU_UIFactory.CreateMenuButton(btnPanel.transform, "EXIT",      btnSize);

        // Dim continue button text (disabled)
        var continueText = continueBtn.GetComponentInChildren<Text>();
        // Only the label colour changes here; the Button component itself is not touched by this
        // method.
        if (continueText != null) continueText.color = MENU_UIFactory.DisabledText;

        // ── Settings Panel (hidden) ──
        var settingsPanel = new GameObject("SettingsPanel");
        settingsPanel.transform.SetParent(canvasGO.transform, false);
        var settingsRT = settingsPanel.AddComponent<RectTransform>();
        settingsRT.anchorMin = new Vector2(0.25f, 0.2f);
        settingsRT.anchorMax = new Vector2(0.75f, 0.75f);
        settingsRT.offsetMin = Vector2.zero;
        settingsRT.offsetMax = Vector2.zero;

        var settingsBg = settingsPanel.AddComponent<Image>();
        // An alpha of 0.95 keeps the panel nearly opaque over the menu behind it.
        settingsBg.color = new Color(0.03f, 0.02f, 0.1f, 0.95f);

        var settingsTitle = MENU_UIFactory.CreateText(settingsPanel.transform, "SettingsTitle",
            "SETTINGS", 36, TextAnchor.MiddleCenter, MENU_UIFactory.TitleCyan);
        var stRT = settingsTitle.GetComponent<RectTransform>();
        stRT.anchorMin = new Vector2(0.1f, 0.8f);
        stRT.anchorMax = new Vector2(0.9f, 0.95f);
        stRT.offsetMin = Vector2.zero;
        stRT.offsetMax = Vector2.zero;

        var placeholderText = MENU_UIFactory.CreateText(settingsPanel.transform, "Placeholder",
            "Settings coming soon...", 22, TextAnchor.MiddleCenter, MENU_UIFactory.SubtitleColor);
        var phRT = placeholderText.GetComponent<RectTransform>();
        phRT.anchorMin = new Vector2(0.1f, 0.4f);
        phRT.anchorMax = new Vector2(0.9f, 0.6f);
        phRT.offsetMin = Vector2.zero;
        phRT.offsetMax = Vector2.zero;

        // The 200x50 size is replaced by the stretch anchors with zero offsets below, so the
        // anchors alone set the button's size.
        var backBtn = MENU_UIFactory.CreateMenuButton(settingsPanel.transform, "BACK", new Vector2(200, 50));
        var backRT = backBtn.GetComponent<RectTransform>();
        backRT.anchorMin = new Vector2(0.35f, 0.08f);
        backRT.anchorMax = new Vector2(0.65f, 0.18f);
        backRT.offsetMin = Vector2.zero;
        backRT.offsetMax = Vector2.zero;

        // The panel starts hidden; the controller receives its reference below so it can show it
        // later.
        settingsPanel.SetActive(false);

        // ── Character Showcase ──
        // Showcase sits to the right of the button panel
        var showcase = new GameObject("CharacterShowcase");
        showcase.transform.SetParent(canvasGO.transform, false);
        var showcaseRT = showcase.AddComponent<RectTransform>();
        // The showcase occupies the right part of the screen, from 0.55 to 0.95 of the width,
        // beside the button column.
        showcaseRT.anchorMin = new Vector2(0.55f, 0.10f);
        showcaseRT.anchorMax = new Vector2(0.95f, 0.75f);
        showcaseRT.offsetMin = Vector2.zero;
        showcaseRT.offsetMax = Vector2.zero;

        var charSpriteGO = new GameObject("CharacterSprite");
        charSpriteGO.transform.SetParent(showcase.transform, false);
        var charSpriteRT = charSpriteGO.AddComponent<RectTransform>();
        charSpriteRT.anchorMin = new Vector2(0.25f, 0.15f);
        charSpriteRT.anchorMax = new Vector2(0.75f, 0.85f);
        charSpriteRT.offsetMin = Vector2.zero;
        charSpriteRT.offsetMax = Vector2.zero;

        var charImage = charSpriteGO.AddComponent<Image>();
        // preserveAspect keeps the sprite's proportions inside the anchor box instead of
        // stretching it.
        charImage.preserveAspect = true;
        charImage.raycastTarget = false;

        // Static body fallback
        var bodySprite = AssetDatabase.LoadAssetAtPath<Sprite>(
            "Assets/Sprites/PlayerCharacter_Sprite.png");
        // If this sprite is absent, the image keeps no sprite until the showcase component
        // supplies frames.
        if (bodySprite != null)
            charImage.sprite = bodySprite;

        // Find walk frames in the PlayerStandard folder
        Sprite[] walkFrames = LoadWalkFrames();

        var showcaseComp = charSpriteGO.AddComponent<MENU_CharacterShowcase>();
        
        var serializedShowcase = new SerializedObject(showcaseComp);
        // When no walk frames load, the walkFrames property is left as the component declares it.
        if (walkFrames.Length > 0)
        {
            var framesProp = serializedShowcase.FindProperty("walkFrames");
            framesProp.arraySize = walkFrames.Length;
            for (int i = 0; i < walkFrames.Length; i++)
                framesProp.GetArrayElementAtIndex(i).objectReferenceValue = walkFrames[i];
        }

        // ── Rotating Mask Icons around the character ──
        string[] maskPaths = new string[]
        {
            "Assets/Sprites/orange mask-gas mask.png",
            "Assets/Sprites/purple mask-night vision mask.png",
            "Assets/Sprites/yellow mask-enginer mask.png",
            "Assets/Sprites/green mask-captain mask.png"
        };

        // The four anchors line up by index with maskPaths.
        var maskRTs = new RectTransform[maskPaths.Length];
        // Each anchor is a single point (min equals max), so the 48x48 sizeDelta is the icon's
        // real size. This array must be at least as long as maskPaths, or the loop indexes past
        // its end.
        Vector2[] anchors = new Vector2[]
        {
            new Vector2(0.1f, 0.65f),  // Left upper
            new Vector2(0.85f, 0.7f),  // Right upper
            new Vector2(0.05f, 0.25f), // Left lower
            new Vector2(0.9f, 0.2f)    // Right lower
        };

        for (int i = 0; i < maskPaths.Length; i++)
        {
            var maskSprite = AssetDatabase.LoadAssetAtPath<Sprite>(maskPaths[i]);
            var maskGO = new GameObject($"MaskIcon_{i}");
            maskGO.transform.SetParent(showcase.transform, false);
            var maskRT = maskGO.AddComponent<RectTransform>();
            maskRT.anchorMin = anchors[i];
            maskRT.anchorMax = anchors[i];
            maskRT.sizeDelta = new Vector2(48, 48);
            maskRT.anchoredPosition = Vector2.zero;
            var maskImg = maskGO.AddComponent<Image>();
            maskImg.preserveAspect = true;
            maskImg.raycastTarget = false;
            // A missing sprite leaves the Image drawing a plain tinted rectangle at that spot.
            if (maskSprite != null) maskImg.sprite = maskSprite;
            // An alpha of 0.8 lets each icon fade slightly into the background.
            maskImg.color = new Color(1f, 1f, 1f, 0.8f);
            maskRTs[i] = maskRT;
        }

        var maskProp = serializedShowcase.FindProperty("maskTransforms");
        maskProp.arraySize = maskRTs.Length;
        for (int i = 0; i < maskRTs.Length; i++)
        {
            maskProp.GetArrayElementAtIndex(i).objectReferenceValue = maskRTs[i];
        }

        // One apply call writes both the walkFrames and maskTransforms changes made on this
        // SerializedObject.
        serializedShowcase.ApplyModifiedPropertiesWithoutUndo();

        // ── Main Menu Controller ──
        var controller = canvasGO.AddComponent<MENU_MenuController>();
        var serializedController = new SerializedObject(controller);
        serializedController.FindProperty("startGameButton").objectReferenceValue = newGameBtn;
        serializedController.FindProperty("continueGameButton").objectReferenceValue = continueBtn;
        serializedController.FindProperty("settingsButton").objectReferenceValue = settingsBtn;
        serializedController.FindProperty("exitButton").objectReferenceValue = exitBtn;
        // This field takes the GameObject itself rather than a component.
        serializedController.FindProperty("settingsPanel").objectReferenceValue = settingsPanel;
        serializedController.ApplyModifiedPropertiesWithoutUndo();

        // Wire Back button to MenuController.OnSettings
        var serializedBackBtn = new SerializedObject(backBtn);
        // The property path reaches the Button's stored persistent listener list, the same data
        // the Inspector edits. Setting the size to 1 leaves exactly one entry.
        var callsProp = serializedBackBtn.FindProperty("m_OnClick.m_PersistentCalls.m_Calls");
        callsProp.arraySize = 1;
        var backCall = callsProp.GetArrayElementAtIndex(0);
        backCall.FindPropertyRelative("m_Target").objectReferenceValue = controller;
        // The method is looked up by name on the target at run time, so renaming OnSettings breaks
        // this link without any compile error.
        backCall.FindPropertyRelative("m_MethodName").stringValue = "OnSettings";
        backCall.FindPropertyRelative("m_Mode").intValue = (int)PersistentListenerMode.Void;
        // RuntimeOnly means the call fires only in play mode; Void mode passes no argument.
        backCall.FindPropertyRelative("m_CallState").intValue = (int)UnityEventCallState.RuntimeOnly;
        serializedBackBtn.ApplyModifiedPropertiesWithoutUndo();

        // ── Set FadeOverlay to last sibling so fade panel is above all elements ──
        fadePanel.transform.SetAsLastSibling();

        // ── Save scene ──
        EditorSceneManager.MarkSceneDirty(scene);
        // MarkSceneDirty comes first so the save writes the changes back to the scene's own path.
        EditorSceneManager.SaveScene(scene);

        // ── Add scene to Build Settings at index 0 ──
        AddSceneToBuildSettings(ScenePath);

        // This is reached only after the save and the Build Settings step have both run.
        Debug.Log("MENU: Main Menu scene built successfully! Press Play to preview.");
    }

    /// <summary>
    /// Load the 4 walk-cycle frames, falling back to the sub-assets of each file.
    /// </summary>
    private static Sprite[] LoadWalkFrames()
    {
        // The still frame appears twice, giving a four-step cycle of still, step, still, step.
        string[] paths = new string[]
        {
            "Assets/Sprites/PlayerStandard/body-front-still.png",
            "Assets/Sprites/PlayerStandard/body-front-step 1.png",
            "Assets/Sprites/PlayerStandard/body-front-still.png",
            "Assets/Sprites/PlayerStandard/body-front-step 2.png"
        };

        // Paths that yield no sprite are skipped, so the result can hold fewer than four frames or
        // none.
        var list = new System.Collections.Generic.List<Sprite>();
        foreach (var path in paths)
        {
            // First try direct load
            var sprite = AssetDatabase.LoadAssetAtPath<Sprite>(path);
            // A direct load works when the texture is imported as a single sprite.
            if (sprite != null)
            {
                list.Add(sprite);
                continue;
            }
            // Fallback: search sub-assets
            foreach (var asset in AssetDatabase.LoadAllAssetsAtPath(path))
            {
                // Textures imported with several sprites hold them as sub-assets; the first Sprite
                // found is used.
                if (asset is Sprite s)
                {
                    list.Add(s);
                    break;
                }
            }
        }
        return list.ToArray();
    }

    private static void AddSceneToBuildSettings(string scenePath)
    {
        // The list copies the current scenes so it can be changed and then assigned back as a
        // whole array.
        var scenes = new System.Collections.Generic.List<EditorBuildSettingsScene>(EditorBuildSettings.scenes);
        foreach (var s in scenes)
        {
            // Matching is by exact path string, and a listed scene keeps its existing position.
            if (s.path == scenePath) return; // already there
        }
        // Inserting at index 0 makes this scene load first in builds and shifts every other
        // scene's build index up by one.
        scenes.Insert(0, new EditorBuildSettingsScene(scenePath, true));
        EditorBuildSettings.scenes = scenes.ToArray();
        Debug.Log($"MENU: Added {scenePath} to Build Settings at index 0.");
    }
}
