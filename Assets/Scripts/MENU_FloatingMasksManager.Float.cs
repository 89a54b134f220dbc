using System.Collections;
using UnityEngine;

public partial class MENU_FloatingMasksManager
{
  /// <summary>
  /// Pixels each icon drifts from the place it was put, and how fast it circles.
  /// </summary>
  private const float FloatRadius = 12f;
  private const float FloatSpeed = 1.5f;

  /// <summary>
  /// Each icon circles its starting position in its own phase, one step a frame, for as long as the
  /// component runs.
  /// </summary>
  private IEnumerator FloatRoutine(RectTransform[] maskTransforms)
  {
      Vector2[] homes = new Vector2[maskTransforms.Length];
      for (int i = 0; i < maskTransforms.Length; i++)
      {
          homes[i] = maskTransforms[i].anchoredPosition;
      }

      while (true)
      {
          for (int i = 0; i < maskTransforms.Length; i++)
          {
              float phase = Time.time * FloatSpeed + i * Mathf.PI / 2f;
              maskTransforms[i].anchoredPosition = homes[i] + new Vector2(Mathf.Cos(phase), Mathf.Sin(phase)) * FloatRadius;
          }
          yield return null;
      }
  }
}
