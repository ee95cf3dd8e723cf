using System;
using UnityEngine;

/// <summary>
/// Team lists, the current match's teams and the scene changes, shared through statics.
/// </summary>
public class ControllerScript : MonoBehaviour
{
    public static int team1, team2;
    public static string team1Name, team2Name, myRegion;
    /// <summary>
    /// Set by the on-screen power and sprint buttons.
    /// </summary>
    public static bool powerEnabled, sprintEnabled;

    /// <summary>
    /// Three-letter team codes, which are also the flag sprite names.
    /// </summary>
    public static string[] AmericanTeams = { "BRA", "ARG", "URU", "COL", "CHI", "MEX", "USA", "PER" };
    public static string[] AfricanTeams = { "NGA", "CMR", "GHA", "SEN", "EGY", "CIV", "MAR", "ALG" };
    public static string[] AsianTeams = { "JPN", "KOR", "IRN", "KSA", "CHN", "QAT", "IRQ", "UAE" };
    public static string[] OceanicTeams = { "AUS", "NZL", "FIJ", "TAH", "PNG", "SOL" };
    public static string[] EuropianTeams = { "GER", "ESP", "FRA", "ITA", "ENG", "NED", "POR", "BEL", "CRO", "SUI" };
    public static string[] LeagueTeams = { "ENG", "ESP", "GER", "ITA", "FRA", "NED", "POR", "BEL", "BRA", "ARG", "URU", "MEX" };

    static string[] topInternationalTeams = { "BRA", "GER", "ESP", "ARG", "FRA", "ITA", "ENG", "NED", "POR", "URU", "BEL", "COL", "MEX", "USA", "JPN", "NGA" };

    public static string[] getArrayOfTopInternationalTeams
    {
        get { return topInternationalTeams; }
    }

    /// <summary>
    /// A copy, since the league shuffles it.
    /// </summary>
    public static string[] getArrayOfLeagueTeams()
    {
        return (string[])LeagueTeams.Clone();
    }

    /// <summary>
    /// The team at index i (wrapping) of the current game's list: the league's in LEAGUE mode, else
    /// the selected continent's, else the top teams. It also sets the opponent's gym values, which grow
    /// with the index: 40 at index 0, 5 more for each step, up to 90.
    /// </summary>
    public static string getTeamNameInt(int i)
    {
        string[] teams = GameModeManager.mode == GameModeManager.GameMode.LEAGUE ? LeagueTeams : teamsOfRegion(GameConstants.selectedContinent) ?? topInternationalTeams;
        int index = i % teams.Length;
        GameConstants.ENEMY_SPEED_VALUE = GameConstants.ENEMY_ATTACK_VALUE = GameConstants.ENEMY_DEFENCE_VALUE = Mathf.Min(90, 40 + 5 * index);
        return teams[index];
    }

    static string[] teamsOfRegion(string region)
    {
        switch (region)
        {
            case "America": return AmericanTeams;
            case "Africa": return AfricanTeams;
            case "Asia": return AsianTeams;
            case "Oceania": return OceanicTeams;
            case "Europe": return EuropianTeams;
            case "League": return LeagueTeams;
            default: return null;
        }
    }

    /// <summary>
    /// The continent whose list holds the team, or an empty string.
    /// </summary>
    internal static string regionOf(string team)
    {
        foreach (string region in new[] { "America", "Africa", "Asia", "Oceania", "Europe" })
        {
            if (Array.IndexOf(teamsOfRegion(region), team) >= 0)
            {
                return region;
            }
        }
        return "";
    }

    public static void LoadMainMenuScene()
    {
        Application.LoadLevel("MainMenu");
    }

    public static void LoadGamePlayScene()
    {
        Application.LoadLevel("GamePlay");
    }

    public static void LoadTrainingScene()
    {
        Application.LoadLevel("Training");
    }

    /// <summary>
    /// Match length, 1 to 6, saved.
    /// </summary>
    public static int getGamePlayTimeFactor()
    {
        return PlayerPrefs.GetInt("gamePlayTimeFactor", 2);
    }

    public static void setGamePlayTimeFactor(int time)
    {
        PlayerPrefs.SetInt("gamePlayTimeFactor", time);
    }

    public static bool isClickedFirstTime()
    {
        return PlayerPrefs.GetInt("clickedFirstTime") == 1;
    }

    public static void clickedFirstTime()
    {
        PlayerPrefs.SetInt("clickedFirstTime", 1);
    }

    public static void playedFirstTime()
    {
        PlayerPrefs.SetInt("playedFirstTime", 1);
    }
}
