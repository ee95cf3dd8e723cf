using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticConstants
{
    /// <summary>
    /// The world map's start-up analytics event.
    /// </summary>
    public static void InitalCalls()
    {
        Analytics.CustomEvent("WorldMap", new Dictionary<string, object>
        {
            { "coins", GameConstants.getCoins() }
        });
    }
}
