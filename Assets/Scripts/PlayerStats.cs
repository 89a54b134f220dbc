/*
 * Keeps the player's four ability unlocks and health and mirrors them on the HUD. Unlocking an ID
 * from 1 to 4 sets its flag and shows the matching mask icon. Damage lowers health, sends the
 * health fraction to the HUD and reloads the active scene at zero or below. ActivateMask switches
 * on an unlocked mask and switches the other three off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour
{
    // Defaults to set to false
    public bool ability1_unlocked;
    public bool ability2_unlocked;
    public bool ability3_unlocked;
    public bool ability4_unlocked;

    private const int MaxHealth = 100;
    private int health = MaxHealth;

    public void UnlockPlayerAbility(int abilityID) {
        switch (abilityID) {
            case 1: ability1_unlocked = true; break;
            case 2: ability2_unlocked = true; break;
            case 3: ability3_unlocked = true; break;
            case 4: ability4_unlocked = true; break;
            // Any other ID returns here, so the HUD is not touched.
            default: return;
        }
        // The HUD's mask icons count from 0.
        MENU_GameHUD.UnlockMask(abilityID - 1);
    }

    public bool IsAbilityUnlocked(int abilityID) {
        switch (abilityID) {
            case 1: return ability1_unlocked;
            case 2: return ability2_unlocked;
            case 3: return ability3_unlocked;
            case 4: return ability4_unlocked;
            default: return false;
        }
    }

    public void ApplyHealthDamage(int amount) {
        health -= amount;
        // The float cast avoids integer division: 70 health gives 0.7, and negative health is
        // clamped to 0 by SetHealth.
        MENU_GameHUD.SetHealth((float)health / MaxHealth);
        if (health <= 0) {
            // Dying starts the current scene again.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }


    /// <summary>
    /// Only an unlocked mask can be put on; it takes the place of the one worn before.
    /// </summary>
    public void ActivateMask(int maskId) {
        // IDs outside 1 to 4 are never unlocked, so they change nothing.
        if (!IsAbilityUnlocked(maskId)) return;

        // All four mask components must sit on this object, since each result is used without a
        // null check; exactly one of them ends up enabled.
        Mask1_Script mask1 = GetComponent<Mask1_Script>();
        mask1.isEnabledAbility = maskId == 1;
        if (mask1.isEnabledAbility) mask1.ActivateAbility(); else mask1.DeactivateAbility();
        Mask2_Script mask2 = GetComponent<Mask2_Script>();
        mask2.isEnabledAbility = maskId == 2;
        if (mask2.isEnabledAbility) mask2.ActivateAbility(); else mask2.DeactivateAbility();
        Mask3_Script mask3 = GetComponent<Mask3_Script>();
        mask3.isEnabledAbility = maskId == 3;
        if (mask3.isEnabledAbility) mask3.ActivateAbility(); else mask3.DeactivateAbility();
        Mask4_Script mask4 = GetComponent<Mask4_Script>();
        mask4.isEnabledAbility = maskId == 4;
        if (mask4.isEnabledAbility) mask4.ActivateAbility(); else mask4.DeactivateAbility();
    }
}
