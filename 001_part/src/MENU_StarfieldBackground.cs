using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Procedural starfield background rendered via UI Image components on
/// a full-screen RectTransform.
/// </summary>
public class MENU_StarfieldBackground : MonoBehaviour
{
  private struct Star
  {
    /// <summary>
    /// Each star keeps its own rect and speed factor, so stars move at different speeds.
    /// </summary>
    public RectTransform rect;
    public float speedMultiplier;
  }
}
