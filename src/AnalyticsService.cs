using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Reports the game's events through Unity Analytics.
/// </summary>
public static class AnalyticsService
{
    public static void ReportEvent(string name)
    {
        Analytics.CustomEvent(name);
    }

    public static void ReportScore(int score)
    {
        Analytics.CustomEvent("game_over", new Dictionary<string, object> { { "score", score } });
    }
}
