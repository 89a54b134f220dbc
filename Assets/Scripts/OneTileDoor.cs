using UnityEngine;

public class OneTileDoor : MonoBehaviour
{
    /// <summary>
    /// The ability id required to open this door.
    /// </summary>
    public int doorAbilityRequirement;

    /// <summary>
    /// The door Animator's bool that plays the open or the shut animation.
    /// </summary>
    private const string OpenParameter = "isOpen";

    /// <summary>
    /// Open and close both go through the shouldOpen flag.
    /// </summary>
    public void OpenDoor(bool shouldOpen) {
        GetComponent<Animator>().SetBool(OpenParameter, shouldOpen);
    }

    /// <summary>
    /// Animation event at the end of the door's animation: an open door lets the player through, a shut one
    /// blocks it.
    /// </summary>
    public void FinishedDoorOpening(string finished) {
        GetComponent<Collider2D>().enabled = !GetComponent<Animator>().GetBool(OpenParameter);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        PlayerStats player = collision.gameObject.GetComponent<PlayerStats>();
        if (player != null && player.IsAbilityUnlocked(doorAbilityRequirement)) {
            OpenDoor(true);
        }
    }

}
