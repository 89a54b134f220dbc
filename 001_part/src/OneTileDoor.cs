using UnityEngine;

public class OneTileDoor : MonoBehaviour
{
    /// <summary>
    /// The ability id required to open this door.
    /// </summary>
    public int doorAbilityRequirement;

    /// <summary>
    /// Open and close both go through the shouldOpen flag.
    /// </summary>
    public void OpenDoor(bool shouldOpen) {

    }

    public void FinishedDoorOpening(string finished) {

    }

}
