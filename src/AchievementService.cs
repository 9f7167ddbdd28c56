/*
 * Unlocks score-milestone achievements through Unity's Social API. While enabled, the component
 * listens to ScoreManager.OnScoreIncreased and checks the current score against five bands. It
 * passes the ID of the matching band to UnlockAchievement. UnlockAchievement reports 100 progress
 * only for an authenticated user, and it records each successful ID as a PlayerPrefs key so that
 * later calls for that ID return early.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AchievementService : MonoBehaviour
{
    public static AchievementService instance;

    private const string ACHIEVEMENT_ID_FOR_SCORE_25 = "ACHIEVEMENT_ID_SCORE_25_PLACEHOLDER";
    private const string ACHIEVEMENT_ID_FOR_SCORE_50 = "ACHIEVEMENT_ID_SCORE_50_PLACEHOLDER";
    private const string ACHIEVEMENT_ID_FOR_SCORE_100 = "ACHIEVEMENT_ID_SCORE_100_PLACEHOLDER";
    private const string ACHIEVEMENT_ID_FOR_SCORE_200 = "ACHIEVEMENT_ID_SCORE_200_PLACEHOLDER";
    private const string ACHIEVEMENT_ID_FOR_SCORE_500 = "ACHIEVEMENT_ID_SCORE_500_PLACEHOLDER";

    void Awake()
    {
        // Keeps the first instance that is assigned. A later copy leaves the static field
        // unchanged but is not destroyed.
        instance = (instance == null) ? this : instance;
    }

    void OnEnable()
    {
        // This subscription is paired with the removal in OnDisable, so a disabled or destroyed
        // component stops receiving score events.
        ScoreManager.OnScoreIncreased += this.CheckToUnlockAchievement;
    }

    void OnDisable()
    {
        ScoreManager.OnScoreIncreased -= this.CheckToUnlockAchievement;
    }

    private void CheckToUnlockAchievement()
    {
        // Each milestone matches a six-value band, for example 25 through 30. The else-if chain
        // reports at most one milestone per call, and repeat calls within a band are stopped by
        // the PlayerPrefs check in UnlockAchievement.
        if (ScoreManager.score >= 25 && ScoreManager.score <= 30)
        {
            AchievementService.UnlockAchievement(AchievementService.ACHIEVEMENT_ID_FOR_SCORE_25, 100);
        }
        else if (ScoreManager.score >= 50 && ScoreManager.score <= 55)
        {
            AchievementService.UnlockAchievement(AchievementService.ACHIEVEMENT_ID_FOR_SCORE_50, 100);
        }
        else if (ScoreManager.score >= 100 && ScoreManager.score <= 105)
        {
            AchievementService.UnlockAchievement(AchievementService.ACHIEVEMENT_ID_FOR_SCORE_100, 100);
        }
        else if (ScoreManager.score >= 200 && ScoreManager.score <= 205)
        {
            AchievementService.UnlockAchievement(AchievementService.ACHIEVEMENT_ID_FOR_SCORE_200, 100);
        }
        else if (ScoreManager.score >= 500 && ScoreManager.score <= 505)
        {
            AchievementService.UnlockAchievement(AchievementService.ACHIEVEMENT_ID_FOR_SCORE_500, 100);
        }
    }

    public static void UnlockAchievement(string achievementID, float progress = 100)
    {
		if (Social.localUser.authenticated == true)
        {
            // The achievement ID itself is the PlayerPrefs key. When the user is not
            // authenticated, nothing is reported or stored.
            if (PlayerPrefs.HasKey(achievementID) == true)
            {
                return;
            }

            // The key is set once the report succeeds, so a failed report is tried again.
            Social.ReportProgress(achievementID, progress, (bool success) => {
                if (success)
                    PlayerPrefs.SetInt(achievementID, 1);
            });
        }
    }

    private static void UnlockAchievementIOS(string achievementID, float progress)
    {
        _UnlockAchievement(achievementID, progress);
    }

    [DllImport("__Internal")]
    private static extern void _UnlockAchievement(string achievementID, float progress);
}
