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

  private const int StarCount = 40;
  /// <summary>
  /// Screen widths a second that a star of speed factor 1 drifts to the left.
  /// </summary>
  private const float BaseSpeed = 0.08f;
  private Star[] stars;

  /// <summary>
  /// Scatters small star Images over the whole rect, placed by anchors so that they fill it at any size.
  /// </summary>
  private void Start()
  {
    stars = new Star[StarCount];
    for (int i = 0; i < StarCount; i++)
    {
      Vector2 place = new Vector2(Random.Range(0f, 1f), Random.Range(0f, 1f));
      GameObject star = MENU_UIFactory.CreatePanel(transform, "Star", place, place,
          new Color(1f, 1f, 1f, Random.Range(0.3f, 1f)));
      star.GetComponent<Image>().raycastTarget = false;
      stars[i].rect = star.GetComponent<RectTransform>();
      float size = Random.Range(1f, 3f);
      stars[i].rect.sizeDelta = new Vector2(size, size);
      stars[i].speedMultiplier = Random.Range(0.25f, 1f);
    }
  }

  /// <summary>
  /// Moves each star at its own speed; one that leaves the left edge comes back at the right.
  /// </summary>
  private void Update()
  {
    foreach (Star star in stars)
    {
      Vector2 place = star.rect.anchorMin;
      place.x = Mathf.Repeat(place.x - BaseSpeed * star.speedMultiplier * Time.deltaTime, 1f);
      star.rect.anchorMin = star.rect.anchorMax = place;
    }
  }
}
