/*
 * Submits scores to a leaderboard through Unity's Social API, and only when the local user is
 * authenticated. The parameterless overload sends the current ScoreManager.score to
 * LEADERBOARD_ID, and neither overload looks at the report result.
 */
using UnityEngine;

public class LeaderboardService : MonoBehaviour
{
    public const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

    public static void ReportScore(int score, string leaderboardID)
    {
        if (Social.localUser.authenticated == true)
        {
            Social.ReportScore(score, leaderboardID, (bool success) => {

            });
        }
    }

    public static void ReportScore()
    {
        if (Social.localUser.authenticated == true)
        {
            int score = ScoreManager.score;
            string leaderboardID = LEADERBOARD_ID;

            Social.ReportScore(score, leaderboardID, (bool success) => {

            });
        }
    }
}
