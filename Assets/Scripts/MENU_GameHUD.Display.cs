using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD. Like the main menu it builds its UI from code with MENU_UIFactory: three bars that show
/// the static stats as they change, and the four mask icons, tinted while locked.
/// </summary>
public partial class MENU_GameHUD : MonoBehaviour
{
  /// <summary>
  /// All three stats start full.
  /// </summary>
  public static float StaticHudHealth { get; private set; } = 1f;
  public static float StaticHudOxygen { get; private set; } = 1f;
  public static float StaticHudHunger { get; private set; } = 1f;

  private static readonly Color LockedTint = new Color(0.25f, 0.25f, 0.30f, 0.60f);

  /// <summary>
  /// The HUD on screen, if any; the static calls reach its icons through it.
  /// </summary>
  private static MENU_GameHUD openHud;

  /// <summary>
  /// The unlocked look of the four mask icons, by mask index.
  /// </summary>
  [SerializeField] private Sprite[] maskIconSprites = new Sprite[4];

  private RectTransform healthFill, oxygenFill, hungerFill;
  private readonly Image[] maskIcons = new Image[4];

  private static Sprite[] MaskIconSprites => openHud.maskIconSprites;

  /// <summary>
  /// Null for an index outside 0..3, or when no HUD is open.
  /// </summary>
  public static Image GetMaskIconImage(int maskIndex)
  {
    if (openHud == null || maskIndex < 0 || maskIndex >= openHud.maskIcons.Length) return null;
    return openHud.maskIcons[maskIndex];
  }

  private void Awake()
  {
    openHud = this;
    Canvas canvas = gameObject.AddComponent<Canvas>();
    canvas.renderMode = RenderMode.ScreenSpaceOverlay;

    healthFill = CreateBar("Health", 0.95f, new Color(0.85f, 0.20f, 0.25f));
    oxygenFill = CreateBar("Oxygen", 0.90f, MENU_UIFactory.AccentCyan);
    hungerFill = CreateBar("Hunger", 0.85f, new Color(0.95f, 0.70f, 0.20f));

    for (int i = 0; i < maskIcons.Length; i++)
    {
      float left = 0.02f + i * 0.05f;
      maskIcons[i] = MENU_UIFactory.CreatePanel(transform, "MaskIcon_" + i,
          new Vector2(left, 0.72f), new Vector2(left + 0.04f, 0.79f), LockedTint).GetComponent<Image>();
    }
  }

  private void Update()
  {
    healthFill.anchorMax = new Vector2(StaticHudHealth, 1f);
    oxygenFill.anchorMax = new Vector2(StaticHudOxygen, 1f);
    hungerFill.anchorMax = new Vector2(StaticHudHunger, 1f);
  }

  /// <summary>
  /// A dark bar whose fill reaches across as far as the stat's value, under the stat's name.
  /// </summary>
  private RectTransform CreateBar(string stat, float top, Color fillColor)
  {
    GameObject bar = MENU_UIFactory.CreatePanel(transform, stat + "Bar",
        new Vector2(0.02f, top - 0.04f), new Vector2(0.25f, top), MENU_UIFactory.SpaceDarkBg);
    GameObject fill = MENU_UIFactory.CreatePanel(bar.transform, "Fill", Vector2.zero, Vector2.one, fillColor);
    MENU_UIFactory.CreateText(bar.transform, "Label", stat.ToUpper(), 16, TextAnchor.MiddleCenter, MENU_UIFactory.TextWhite);
    return fill.GetComponent<RectTransform>();
  }
}
