/*
 * Static match counters in own/other pairs, plus death totals for each side and a bomb exposure
 * time. resetStatsData zeroes every counter, including the temporary goal pair, but leaves
 * bombExposeTime unchanged.
 */
using UnityEngine;

public class GameStatsScript
{
    public static int ownTeamGoals, otherTeamGoals, ownTempTeamGoals, otherTempTeamGoals;
    public static int ownTeamAttacks, otherTeamAttacks;
    public static int ownTeamCorner, otherTeamCorner;
    public static int ownTeamPasses, otherTeamPasses;

    public static float bombExposeTime = 2;

    public static int totalOwnPlayerDeaths, totalOpponentDeaths;

    /// <summary>
    /// Resets the stats data.
    /// </summary>
    public static void resetStatsData()
    {
        ownTeamGoals = 0;
        otherTeamGoals = 0;
        ownTeamAttacks = 0;
        otherTeamAttacks = 0;
        ownTeamCorner = 0;
        otherTeamCorner = 0;
        ownTeamPasses = 0;
        otherTeamPasses = 0;
        totalOpponentDeaths=0;
        totalOwnPlayerDeaths=0;
        ownTempTeamGoals = 0;
        otherTempTeamGoals = 0;
    }
}
