using UnityEngine;

/// <summary>
/// On the opponent holder: plays the idle clip of the opponent that EnemyInstantiationScript spawns.
/// </summary>
public class EnemyAnimationScript : MonoBehaviour
{
    void playIdleAnimation()
    {
        GetComponentInChildren<Animation>().Play("Idle");
    }
}
