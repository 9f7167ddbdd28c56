/*
 * Records per-game statistics in PlayerPrefs and shows them on a stats screen. UpdateStats is the
 * write path at the end of a game: it saves the last score and stars, then updates the count,
 * total, average, time and best under keys built as level name plus stat name. ShowStats reads the
 * same keys once in Start, and the static getters let other scripts read them. Absent keys read as
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    [SerializeField] private Text UIBestScore;
    [SerializeField] private Text UIGamePlayed;
    [SerializeField] private Text UITotalScore;
    [SerializeField] private Text UIAverageScore;
    [SerializeField] private Text UITimeSpent;

    /// <summary>
    /// Level prefix joined to each stat key, so this level's best score is stored under
    /// "DefaultbestScore".
    /// </summary>
    const string Level_1  = "Default";

    const string KeyBestScore    = "bestScore";
    const string KeyGamePlayed   = "gamePlayed";
    const string KeyTotalScore   = "totalScore";
    const string KeyAverageScore = "averageScore";
    const string KeyTimeSpent    = "timeSpent";

    const string KeyLastScore = "lastScore";
    const string KeyLastStar = "lastStar";


    void Start()
    {
        ShowStats(Level_1);
    }

    private void ShowStats(string level = Level_1)
    {
        UIBestScore.text    = GetData(level + KeyBestScore).ToString();
        UIGamePlayed.text   = GetData(level + KeyGamePlayed).ToString();
        UITotalScore.text   = GetData(level + KeyTotalScore).ToString();
        UIAverageScore.text = GetData(level + KeyAverageScore).ToString();
        // Time is stored in whole seconds; a stored 135 is shown as "2M 15S".
        UITimeSpent.text    = (GetData(level + KeyTimeSpent) / 60).ToString() + "M " + (GetData(level + KeyTimeSpent) % 60).ToString() + "S";
    }

    public static void UpdateStats(int score, int star, float gameTime, string level = Level_1)
    {
        SaveLastGamePlayData(score, star);

        // The count and total are written before the average is computed, so the divisor is at
        // least 1 and the average includes this game. A total of 250 over 3 games stores 83,
        // because integer division drops the remainder.
        SetData(level + KeyGamePlayed,   GetData(level + KeyGamePlayed) + 1);
        SetData(level + KeyTotalScore,   GetData(level + KeyTotalScore) + score);  
        SetData(level + KeyAverageScore, GetData(level + KeyTotalScore) / GetData(level + KeyGamePlayed));
        // The cast drops the fraction of each game's time, so 59.9 seconds adds 59.
        SetData(level + KeyTimeSpent,    GetData(level + KeyTimeSpent) + (int) gameTime);

        SetData(level + KeyBestScore, HighScore(score, Level_1));
    }

    private static void SaveLastGamePlayData(int score, int star)
    {
        // These two keys carry no level prefix and are overwritten by every call.
        PlayerPrefs.SetInt(KeyLastScore, score);
        PlayerPrefs.SetInt(KeyLastStar, star);
    }

    private static int GetData(string key)
    {
        return PlayerPrefs.GetInt(key);
    }   
    
    private static void SetData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    private static int HighScore(int score, string level = Level_1)
    {
        // Returns the larger of the stored best and this score; on a tie the score itself is
        // returned, which is the same value.
        if (GetData(level + KeyBestScore) > score)
        {
            return GetData(level + KeyBestScore);
        }
        else
        {
            return score;
        }
    }

    // ================ GET STATS ================
    public static int GetBestScore(string level = Level_1)
    {
        return GetData(level + KeyBestScore);
    }

    public static int GetGamePlayed(string level = Level_1)
    {
        return GetData(level + KeyGamePlayed);
    }

    public static int GetTotalScore(string level = Level_1)
    {
        return GetData(level + KeyTotalScore);
    }

    public static int GetAverageScore(string level = Level_1)
    {
        return GetData(level + KeyAverageScore);
    }

    public static int GetTimeSpent(string level = Level_1)
    {
        return GetData(level + KeyTimeSpent);
    }

    public static int GetLastGamePlayScore()
    {
        return PlayerPrefs.GetInt(KeyLastScore);
    }

    public static int GetLastGamePlayStar()
    {
        return PlayerPrefs.GetInt(KeyLastStar);
    }
}
