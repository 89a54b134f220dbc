/*
 * Initialize passes the mask transforms to the FloatRoutine coroutine and starts it.
 */
using UnityEngine;

public partial class MENU_FloatingMasksManager : MonoBehaviour
{
  public void Initialize(RectTransform[] maskTransforms)
  {
      StartCoroutine(FloatRoutine(maskTransforms));
  }
}
