/*
 * Flag and hooks PlayerStats.ActivateMask sets and calls for mask 1.
 */
using UnityEngine;

public class Mask1_Script : MonoBehaviour
{
    public bool isEnabledAbility;
    public void ActivateAbility()
    {

    }
    public void DeactivateAbility()
    {

    }
}
