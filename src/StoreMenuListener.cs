using UnityEngine;

/// <summary>
/// How the store menu was opened: by the player, or to cover a shortfall.
/// </summary>
public class StoreMenuListener : MonoBehaviour
{
    public enum StoreMenuState
    {
        SELF_BUY,
        QUICK_BUY
    }

    public static StoreMenuState state;
}
