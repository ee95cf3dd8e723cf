/*
 * Holds the current game mode and the tournament's shared static state: the current match number,
 * a total of four matches and the list of drawn opponents. The title and skill-percentage helpers
 * are indexed by match number, so they accept only 0 to 3.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameModeManager : MonoBehaviour
{
    public enum GameMode
    {
        NONE = 0,
        QUICK_MATCH,
        WORLDMAP,
        TUTORIAL,
        DAILY_CHALLENGE,
        TOURNAMENT,
        WORLDCUP,
        LEAGUE,
        SUDDEN_DEATH,
        QUARTERFINAL,
        WCKNOCKOUTS,
        TRAINING,
        KNOCKOUT,
        MAP
    }

    public static GameMode mode;

    public static int tournamentMatchNumber = 0;
    public static int tournamentTotalMatches = 4;
    public static ArrayList tornamentPlayingTeams = new ArrayList();

    public static string tournamentMatchTitle(int matchNumber)
    {
        string[] matchTitles = new string[] { "Qualifying", "First Round", "Semi Final", "Final" };
        return matchTitles[matchNumber];
    }

    public static string tournamentTeamsSkillLevelPercentage(int matchNumber)
    {
        int[] matchWinProbability = { 60, 70, 80, 90 };
        // Adds 0 to 8 to the base value, so match 2 gives a string from "80%" to "88%".
        return string.Empty + (matchWinProbability[matchNumber] + UnityEngine.Random.Range(0, 9)) + "%";
    }

    public static void tournamentRandomTeamSelection()
    {
        if (tornamentPlayingTeams == null)
        {
            tornamentPlayingTeams = new ArrayList();
        }
        // Draws only from the first nine entries of the top-team array. It retries by recursion
        // whenever the draw repeats an opponent or is the player's team, until four opponents are
        // stored.
        string[] topTeamsArray = ControllerScript.getArrayOfTopInternationalTeams;
        int ranNum = UnityEngine.Random.Range(0, 9);
        string ranTeam = topTeamsArray[ranNum];

        if (tornamentPlayingTeams.Contains(ranTeam) == false && !ranTeam.Equals(ControllerScript.team1Name))
        {
            tornamentPlayingTeams.Add(ranTeam);
            Debug.Log(ControllerScript.team1 + " VS " + ranTeam);

            if (tornamentPlayingTeams.Count < tournamentTotalMatches)
            {
                tournamentRandomTeamSelection();
            }
        }
        else
        {
            tournamentRandomTeamSelection();
        }
    }

    public static void tournamentQuitAndResetStaticVariables()
    {
        // tournamentTotalMatches is left unchanged.
        tornamentPlayingTeams.Clear();
        tournamentMatchNumber = 0;
    }

}
