using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the walk-animation on the Image component that fills the
/// Character_Container panel on the left side of the main menu.
/// </summary>
public class MENU_CharacterShowcase : MonoBehaviour
{
    [SerializeField] private Sprite[] walkFrames;
    [SerializeField] private RectTransform[] maskTransforms;
    private Animator walkAnimator;

    /// <summary>
    /// A null or empty array is stored as given but leaves walkAnimator untouched.
    /// </summary>
    public void SetWalkFrames(Sprite[] frames) {
        walkFrames = frames;

        if (walkFrames != null && walkFrames.Length > 0) {
            var animComp = GetComponent<Image>();
            // The Animator is only fetched when an Image is present and there are at least two
            // frames to cycle.
            if (animComp != null && walkFrames.Length > 1) {
                walkAnimator = GetComponent<Animator>();
            }
        }
    }
}
