/*
 * Two enums name the menus and the sub-menus, and two static fields hold the current one of each;
 * both fields default to MAIN_MENU, the first member of each enum.
 */
using UnityEngine;

/// <summary>
/// Which menu is showing, shared through statics.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public enum MenuState
    {
        MAIN_MENU,
        PLAYER_POSTCUSTOM_MENU,
        EARN_COINS_MENU,
        SELECTION_MENU,
        LANGUAGE_MENU,
        VERSUS_MENU,
        CAREER_MENU,
        PLAYER_GYM_MENU,
        PLAYER_CUSTOM_MENU
    }

    public enum SubMenuState
    {
        MAIN_MENU,
        VERSUS
    }

    public static MenuState state;
    public static SubMenuState subState;
}
