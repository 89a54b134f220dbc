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
    /// Seconds each walk frame stays on screen.
    /// </summary>
    private const float FrameDuration = 0.15f;
    private Image image;
    private float walkTime;

    private void Start()
    {
        // The frames the menu item set go through the class's own setter.
        SetWalkFrames(walkFrames);
        image = GetComponent<Image>();
        gameObject.AddComponent<MENU_FloatingMasksManager>().Initialize(maskTransforms);
    }

    /// <summary>
    /// Shows the walk frames one after another, over and over; with fewer than two the static sprite stays.
    /// </summary>
    private void Update()
    {
        if (image == null || walkFrames == null || walkFrames.Length < 2) return;

        walkTime = (walkTime + Time.deltaTime) % (FrameDuration * walkFrames.Length);
        image.sprite = walkFrames[(int)(walkTime / FrameDuration)];
    }

    /// <summary>
    /// A null or empty array is stored as given but leaves walkAnimator untouched.
    /// </summary>
    public void SetWalkFrames(Sprite[] frames) {
        walkFrames = frames;

        if (walkFrames != null && walkFrames.Length > 0) {
            // The Animator is only fetched when an Image is present and there are at least two
            // frames to cycle.
            if (GetComponent<Image>() != null && walkFrames.Length > 1) {
                walkAnimator = GetComponent<Animator>();
            }
        }
    }
}
