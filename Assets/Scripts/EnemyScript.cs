/*
 * Component holding one public shouldMove flag for other scripts.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public bool shouldMove;
}
