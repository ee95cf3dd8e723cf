/*
 * Keeps the game's saved progress in PlayerPrefs behind static getters and setters: coins, unlock
 * flags, running totals, challenge counts, gym values, the player's looks and the league table,
 * each under its own key with a default until something is saved. The static fields carry values
 * between menus and matches for the run. The PLAYER_* gym fields are a working copy that
 * loadAllPlayerGymValues fills and each gym setter writes back, so a field must be changed before
 * its setter is called. The league table is flattened to one delimited string on save, parsed back
 * on load, and cleared in memory and storage by the quit and reset methods.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coins, unlocks, gym values, the player's looks and the league table, saved with PlayerPrefs,
/// plus the values the menus hand to each other.
/// </summary>
public class GameConstants
{
    public enum AdRewardStates { Header, Insufficient, MatchEnd, MapLevel }

    public enum Winner { PLAYER, AI, DRAW }

    public static AdRewardStates rewardCurrentState;
    public static Winner winner;

    public static string selectedContinent = "America";
    public static int selectedCountry, lastCountryUnlocked, neededCoins, MapLevelNo;
    public static string managerAdvice, OpponentTeamName;

    public static int CoinsEarnQuickMatchWin = 100;
    public static int coinsToWinLeaguae = 1000;
    public static int coinsToWinSuddenDeathTournament = 500;

    /// <summary>
    /// In LanguageMenuListeners' order, matching the columns of Localization.csv.
    /// </summary>
    public static string[] lang = { "English", "French", "Chinese", "Arabic", "Spanish", "German", "Japanese", "Russian", "Italian", "Portuguese", "Korean" };

    /// <summary>
    /// Gym values run from 0 to 90 in steps of 10.
    /// </summary>
    public static float PLAYER_SPEED_VALUE, PLAYER_ATTACK_VALUE, PLAYER_KICK_VALUE, PLAYER_PERFORMANCE_VALUE, PLAYER_DEFENCE_VALUE;
    public static float ENEMY_SPEED_VALUE, ENEMY_ATTACK_VALUE, ENEMY_DEFENCE_VALUE;

    /// <summary>
    /// 1 when the player won the sudden-death tournament.
    /// </summary>
    public static int isSuddenMatchWinner;

    public static int leaguaeMatchNumber;
    public static ArrayList leaguaePlayingTeams = new ArrayList();
    public static string leaguaeOppenentTeam;

    const int startingCoins = 500;
    const float startingGymValue = 40;

    /// <summary>
    /// Until updateCoins first runs, the balance reads as 500.
    /// </summary>
    public static int getCoins()
    {
        return PlayerPrefs.GetInt("coins", startingCoins);
    }

    /// <summary>
    /// Stores the new balance, not a change: spending 100 from 500 means passing 400.
    /// </summary>
    public static void updateCoins(int total)
    {
        PlayerPrefs.SetInt("coins", total);
    }

    public static void unlockItem(string item)
    {
        PlayerPrefs.SetInt("unlocked_" + item, 1);
    }

    /// <summary>
    /// Any item without a saved 1 under its "unlocked_" key counts as locked, so an unknown name
    /// simply reads as locked.
    /// </summary>
    public static bool isItemUnlocked(string item)
    {
        return PlayerPrefs.GetInt("unlocked_" + item) == 1;
    }

    /// <summary>
    /// The team saved by the customization menu, else the first selectable top team.
    /// </summary>
    public static string getClubName()
    {
        // The default is index 1 of the top-team list, "GER", used until a "clubName" has been
        // saved.
        return PlayerPrefs.GetString("clubName", ControllerScript.getArrayOfTopInternationalTeams[1]);
    }

    public static void loadMySelectedTeam()
    {
        ControllerScript.team1Name = getClubName();
        // Array.IndexOf gives -1 when the saved name is not a top team, and regionOf gives an
        // empty string when no continent list holds it.
        ControllerScript.team1 = Array.IndexOf(ControllerScript.getArrayOfTopInternationalTeams, ControllerScript.team1Name);
        ControllerScript.myRegion = ControllerScript.regionOf(ControllerScript.team1Name);
    }

    public static void recordTotalGoals(int goals)
    {
        // Adds to the stored total, which starts from 0 when the key is missing; the other record
        // methods work the same way.
        PlayerPrefs.SetInt("totalGoals", PlayerPrefs.GetInt("totalGoals") + goals);
    }

    public static void recordTotalPasses(int passes)
    {
        PlayerPrefs.SetInt("totalPasses", PlayerPrefs.GetInt("totalPasses") + passes);
    }

    public static void recordAMatchWon()
    {
        PlayerPrefs.SetInt("matchesWon", PlayerPrefs.GetInt("matchesWon") + 1);
    }

    public static int getTotalWinsChallenges()
    {
        return PlayerPrefs.GetInt("totalWinsChallenges");
    }

    public static void setTotalWinsChallenges(int total)
    {
        PlayerPrefs.SetInt("totalWinsChallenges", total);
    }

    public static int getTotalPlayedChallenges()
    {
        return PlayerPrefs.GetInt("totalPlayedChallenges");
    }

    public static void setTotalPlayedChallenges(int total)
    {
        PlayerPrefs.SetInt("totalPlayedChallenges", total);
    }

    /// <summary>
    /// The defence value is the saved performance, which getPerformance averages with speed and attack.
    /// </summary>
    public static void loadAllPlayerGymValues()
    {
        // Each gym value reads as 40 until its setter has saved one.
        PLAYER_SPEED_VALUE = PlayerPrefs.GetFloat("speed", startingGymValue);
        PLAYER_ATTACK_VALUE = PlayerPrefs.GetFloat("attack", startingGymValue);
        PLAYER_KICK_VALUE = PlayerPrefs.GetFloat("kick", startingGymValue);
        PLAYER_PERFORMANCE_VALUE = PlayerPrefs.GetFloat("performance", startingGymValue);
        PLAYER_DEFENCE_VALUE = PLAYER_PERFORMANCE_VALUE;
    }

    public static void setSpeed()
    {
        PlayerPrefs.SetFloat("speed", PLAYER_SPEED_VALUE);
    }

    public static void setAttack()
    {
        PlayerPrefs.SetFloat("attack", PLAYER_ATTACK_VALUE);
    }

    public static void setKick()
    {
        PlayerPrefs.SetFloat("kick", PLAYER_KICK_VALUE);
    }

    public static void setPerformance()
    {
        PlayerPrefs.SetFloat("performance", PLAYER_PERFORMANCE_VALUE);
    }

    /// <summary>
    /// Turns PLAYER_PERFORMANCE_VALUE into the team's skill as a 0..1 fraction, computed as the
    /// versus screen computes the opponent's.
    /// </summary>
    public static void getPerformance()
    {
        loadAllPlayerGymValues();
        // With the defaults: (40 + 40 + 40) / 100 / 3 = 0.4; all three at 90 give 0.9. The field
        // then holds this fraction, not a 0 to 90 gym value, until loadAllPlayerGymValues runs
        // again.
        PLAYER_PERFORMANCE_VALUE = (PLAYER_DEFENCE_VALUE + PLAYER_SPEED_VALUE + PLAYER_ATTACK_VALUE) / 100f / 3f;
    }

    /// <summary>
    /// The gym's uniform colour, 0 to 12.
    /// </summary>
    public static int getUniformNumber()
    {
        return PlayerPrefs.GetInt("uniformNumber", 1);
    }

    public static void setUniformNumber(int number)
    {
        PlayerPrefs.SetInt("uniformNumber", number);
    }

    /// <summary>
    /// Shirts run from 1 to 12, skins from 0 to 2 and shoes from 1 to 6.
    /// </summary>
    public static int loadPlayerShirt()
    {
        return PlayerPrefs.GetInt("playerShirt", 1);
    }

    public static void savePlayerShirt(int number)
    {
        PlayerPrefs.SetInt("playerShirt", number);
    }

    public static int loadPlayerSkin()
    {
        return PlayerPrefs.GetInt("playerSkin", 0);
    }

    public static void savePlayerSkin(int number)
    {
        PlayerPrefs.SetInt("playerSkin", number);
    }

    public static int loadPlayerShoes()
    {
        return PlayerPrefs.GetInt("playerShoes", 1);
    }

    public static void savePlayerShoes(int number)
    {
        PlayerPrefs.SetInt("playerShoes", number);
    }

    public static void SuddenDeathQuitAndResetStaticVariables()
    {
        // Clears the sudden-death win flag here, then leaves the rest of the tournament reset to
        // GameModeManager.
        isSuddenMatchWinner = 0;
        GameModeManager.tournamentQuitAndResetStaticVariables();
    }

    /// <summary>
    /// Loads the saved league, if one was saved, as rows of name, points, match number, played, wins,
    /// losses, draws and playing.
    /// </summary>
    public static void LoadleaguaeStaticVariablesValue()
    {
        // Without a saved table, the league already in memory is left as it is.
        if (!PlayerPrefs.HasKey("leaguaeTeams"))
        {
            return;
        }
        leaguaeMatchNumber = PlayerPrefs.GetInt("leaguaeMatchNumber");
        // A fresh list replaces the old one, so a reference taken earlier keeps the old rows.
        leaguaePlayingTeams = new ArrayList();
        // RemoveEmptyEntries drops the empty piece after the ';' that the save writes at the end
        // of every row.
        foreach (string row in PlayerPrefs.GetString("leaguaeTeams").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] fields = row.Split(',');
            // Fields are read in the order the save writes them; bool.Parse accepts the "True" and
            // "False" text that string.Join writes for the bools.
            leaguaePlayingTeams.Add(new leaguaeTeam(fields[0], int.Parse(fields[1]), int.Parse(fields[2]), bool.Parse(fields[3]), int.Parse(fields[4]), int.Parse(fields[5]), int.Parse(fields[6]), bool.Parse(fields[7])));
        }
    }

    public static void SaveleaguaeStaticVariablesValue()
    {
        PlayerPrefs.SetInt("leaguaeMatchNumber", leaguaeMatchNumber);
        // A row looks like "BRA,3,1,True,1,0,0,False;", so a team name must not contain ',' or
        // ';', which are the separators.
        string table = "";
        foreach (leaguaeTeam t in leaguaePlayingTeams)
        {
            table += string.Join(",", t.name, t.pointss, t.matchNumber, t.alreadyPlayedWithHost, t.win, t.lose, t.draw, t.playing) + ";";
        }
        PlayerPrefs.SetString("leaguaeTeams", table);
    }

    public static void leaguaeQuitAndResetStaticVariables()
    {
        leaguaeMatchNumber = 0;
        // Clear empties the existing list in place, and deleting both keys makes a later load
        // return early.
        leaguaePlayingTeams.Clear();
        leaguaeOppenentTeam = null;
        PlayerPrefs.DeleteKey("leaguaeTeams");
        PlayerPrefs.DeleteKey("leaguaeMatchNumber");
    }

    public static void resetTournaments()
    {
        // Resets sudden death first, then the league, which also removes the saved table.
        SuddenDeathQuitAndResetStaticVariables();
        leaguaeQuitAndResetStaticVariables();
    }
}
