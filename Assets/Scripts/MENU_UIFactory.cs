/*
 * Builds menu UI objects from code and holds the shared colour palette. CreatePanel makes an Image
 * whose rect fills an anchor region, CreateText makes a centred legacy Text, and CreateMenuButton
 * combines a sized Image, a tinted Button, a cyan outline and a bold label from CreateText. The
 * starfield and the message box build their parts with these helpers, so each method returns the
 * new object for the caller to adjust.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Static utility that creates the main-menu UI hierarchy from code,
/// so no .prefab files are needed.  Matches the space/sci-fi aesthetic.
/// </summary>
public static class MENU_UIFactory
{
    /// <summary>
    /// Colours made from three components have alpha 1, so only the ones with a fourth value are
    /// see-through.
    /// </summary>
    public static readonly Color SpaceDarkBg      = new Color(0.03f, 0.03f, 0.12f, 0.92f);
    public static readonly Color ButtonNormal     = new Color(0.06f, 0.06f, 0.22f, 0.78f);
    public static readonly Color ButtonHighlight  = new Color(0.12f, 0.12f, 0.38f, 0.92f);
    public static readonly Color ButtonPressed    = new Color(0.18f, 0.18f, 0.52f, 1.00f);
    public static readonly Color ButtonDisabled   = new Color(0.04f, 0.04f, 0.12f, 0.40f);
    public static readonly Color AccentCyan       = new Color(0.20f, 0.80f, 0.95f);
    public static readonly Color TextWhite        = new Color(0.90f, 0.92f, 1.00f);
    public static readonly Color TitleCyan        = new Color(0.20f, 0.80f, 0.95f);
    public static readonly Color SubtitleColor    = new Color(0.55f, 0.65f, 0.90f);
    public static readonly Color DisabledText     = new Color(0.50f, 0.50f, 0.60f, 0.55f);
    public static readonly Color BorderCyan       = new Color(0.18f, 0.75f, 0.90f, 0.40f);

    // -----------------------------------------------------------------------
    // Panel helpers
    // -----------------------------------------------------------------------
    public static GameObject CreatePanel(Transform parent, string name,
                                         Vector2 anchorMin, Vector2 anchorMax,
                                         Color color)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps local position, rotation and scale, so the new child is not shifted
        // by the parent's world transform.
        go.transform.SetParent(parent, false);

        RectTransform rt = go.AddComponent<RectTransform>();
        rt.anchorMin = anchorMin;
        rt.anchorMax = anchorMax;
        // Zero offsets make the rect exactly the anchor area: anchors (0.1, 0.05) to (0.9, 0.3)
        // give 80% by 25% of the parent, while equal anchors give a zero-size point the caller
        // must size with sizeDelta.
        rt.offsetMin = rt.offsetMax = Vector2.zero;

        Image img = go.AddComponent<Image>();
        img.color = color;
        return go;
    }

    // -----------------------------------------------------------------------
    // Button creation
    // -----------------------------------------------------------------------
    public static Button CreateMenuButton(Transform parent, string label,
                                          Vector2 sizeDelta)
    {
        // Spaces become underscores in the object name, so "Start Game" gives "Btn_Start_Game"; a
        // null label throws here.
        GameObject btnGo = new GameObject("Btn_" + label.Replace(" ", "_"));
        btnGo.transform.SetParent(parent, false);

        RectTransform rect = btnGo.AddComponent<RectTransform>();
        rect.sizeDelta = sizeDelta;

        Image img = btnGo.AddComponent<Image>();
        img.color = ButtonNormal;

        Button btn = btnGo.AddComponent<Button>();
        ColorBlock cb = btn.colors;
        cb.normalColor      = ButtonNormal;
        cb.highlightedColor = ButtonHighlight;
        cb.pressedColor     = ButtonPressed;
        cb.disabledColor    = ButtonDisabled;
        cb.colorMultiplier  = 1f;
        // State changes cross-fade over 0.1 seconds.
        cb.fadeDuration     = 0.10f;
        btn.colors = cb;

        // Rounded corners look – use sprite-less white texture as fallback
        img.sprite = null;

        // Optional glowing border via outline
        Outline outline = btnGo.AddComponent<Outline>();
        outline.effectColor = BorderCyan;
        // The outline is drawn one pixel right and one pixel down.
        outline.effectDistance = new Vector2(1, -1);
        // False keeps the border at BorderCyan's own 0.40 alpha instead of scaling it by the
        // Image's alpha.
        outline.useGraphicAlpha = false;

        // Label text
        Text lbl = CreateText(btnGo.transform, "Label", label,
                              20, TextAnchor.MiddleCenter, TextWhite);
        lbl.fontStyle = FontStyle.Bold;

        return btn;
    }

    // -----------------------------------------------------------------------
    // Generic text creation
    // -----------------------------------------------------------------------
    public static Text CreateText(Transform parent, string name, string content,
                                  int fontSize, TextAnchor alignment, Color color)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);

        RectTransform rt = go.AddComponent<RectTransform>();
        rt.anchorMin = new Vector2(0.5f, 0.5f);
        rt.anchorMax = new Vector2(0.5f, 0.5f);
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.anchoredPosition = Vector2.zero;
        // The rect starts as a zero-size point at the parent's centre; a caller that widens the
        // anchors, as the message box prompt does, gets a rect that spans them because sizeDelta
        // stays zero.
        rt.sizeDelta = Vector2.zero;

        Text txt = go.AddComponent<Text>();
        txt.text = content;
        txt.fontSize = fontSize;
        txt.alignment = alignment;
        txt.color = color;
        txt.font = Resources.GetBuiltinResource<Font>("Arial.ttf");

        return txt;
    }
}
