using UnityEngine;

/// <summary>
/// The map level the player has reached, shown in the header.
/// </summary>
public class BridgeMapListener : MonoBehaviour
{
    public static int currentLevelNumber;
}
