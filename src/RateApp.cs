using UnityEngine;

/// <summary>
/// Asks for a rating every fifth game played until the player has rated.
/// </summary>
public class RateApp : MonoBehaviour
{
    public static RateApp instance;

    private const string KEY_RATED = "keyRated";
    private const int GAMES_PER_RATE = 5;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    public bool IsRateTime()
    {
        if (PlayerPrefs.HasKey(KEY_RATED))
            return false;

        int gamePlayed = Stats.GetGamePlayed();
        return gamePlayed > 0 && gamePlayed % GAMES_PER_RATE == 0;
    }

    public static void Rate()
    {
        PlayerPrefs.SetInt(KEY_RATED, 1);
        Application.OpenURL(CONSTANT.RATE_URL);
    }
}
