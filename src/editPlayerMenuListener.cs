using UnityEngine;

/// <summary>
/// Which grooming menu is open; the customization camera follows the player in the beard, hair and
/// moustache menus.
/// </summary>
public class editPlayerMenuListener : MonoBehaviour
{
    public enum customPlayerMenuState
    {
        MAIN_CUSTOMMENU_STATE,
        BEARD_MENU,
        HAIR_MENU,
        MOUSTACHE_MENU
    }

    public static customPlayerMenuState customMenuState;
}
