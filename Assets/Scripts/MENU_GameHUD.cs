/*
 * Static setters clamp health, oxygen and hunger to 0..1 before storing them, and UnlockMask swaps
 * a mask icon to its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MENU_GameHUD : MonoBehaviour
{
  public static void SetHealth(float value)
  {
    StaticHudHealth = Mathf.Clamp01(value);
  }

  public static void SetOxygen(float value)
  {
    StaticHudOxygen = Mathf.Clamp01(value);
  }

  public static void SetHunger(float value)
  {
    StaticHudHunger = Mathf.Clamp01(value);
  }

  public static void UnlockMask(int maskIndex)
  {
    Image iconFill = GetMaskIconImage(maskIndex);
    // Only indexes 0 to 3 are used; any other index changes nothing.
    if (iconFill != null && maskIndex >= 0 && maskIndex < 4)
    {
      iconFill.sprite = MaskIconSprites[maskIndex];
      iconFill.color = Color.white;
    }
  }
}
