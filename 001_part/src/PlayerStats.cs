using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour
{
    // Defaults to set to false
    public bool ability1_unlocked;
    /// <summary>
    /// Each flag corresponds to one ability id passed to UnlockPlayerAbility.
    /// </summary>
    public bool ability2_unlocked;
    public bool ability3_unlocked;
    public bool ability4_unlocked;

    public void UnlockPlayerAbility(int abilityID) {

    }

    /// <summary>
    /// Damage is given as a whole number amount.
    /// </summary>
    public void ApplyHealthDamage(int amount) {
    }


    public void ActivateMask(int maskId) {
    }
}
