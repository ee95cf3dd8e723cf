/*
 * Clears the host, registers the prefabs again and sets each static the game reads (mode,
 * tournament and league data, menu and dialog flags, controller toggles, camera view) before
 * loading the selected team. xUnit builds a new instance for every test, so this runs before each
 * one. Parallel runs are switched off because these statics are shared by all test classes.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new engine and the game's statics as a fresh start leaves them.
/// </summary>
public abstract class Fresh
{
    protected Fresh()
    {
        Host.Reset();
        Scenes.RegisterPrefabs();
        GameModeManager.mode = GameModeManager.GameMode.NONE;
        GameModeManager.tournamentQuitAndResetStaticVariables();
        GameConstants.leaguaeQuitAndResetStaticVariables();
        GameConstants.selectedContinent = "America";
        GameConstants.isSuddenMatchWinner = 0;
        GameStatsScript.resetStatsData();
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
        AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
        ControllerScript.powerEnabled = ControllerScript.sprintEnabled = false;
        Camera_Script.state = Camera_Script.Camera_State.NORMAL;
        GameConstants.loadMySelectedTeam();
    }

    /// <summary>
    /// Each pass is one Host.Step with no explicit time step; zero or a negative count steps
    /// nothing.
    /// </summary>
    protected static void Steps(int frames)
    {
        for (int i = 0; i < frames; i++) Host.Step();
    }
}
