/*
 * Signs in to Google Play Games through Unity's Social API and opens its achievement and
 * leaderboard screens. Start activates the platform, then attempts sign-in only if the PlayerPrefs
 * flag does not record an earlier success. A successful sign-in saves the flag and reports the
 * best "Default" score. The UI methods sign in first when needed and open their screen only on
 * success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialService : MonoBehaviour
{
    public static SocialService instance;

    public const string PLAYER_SIGNED_IN = "PlayerLoggedIn";

    public const string LeaderboardID = "LEADERBOARD_ID_PLACEHOLDER";

    void Awake()
    {
        instance = (instance == null) ? this : instance;
    }

    void Start()
    {
        this.ActivatePlatform();
        this.CheckSignIn();
    }

    private void ActivatePlatform()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    private void CheckSignIn()
    {
        if (this.IsAlreadySignedIn() == false)
        {
            this.SignIn();
        }
    }

    private bool IsAlreadySignedIn()
    {
        // PlayerPrefs returns 0 for a missing key, so a first launch counts as not signed in.
        int signedIn = PlayerPrefs.GetInt(PLAYER_SIGNED_IN);

        if (signedIn == 1)
        {
            return true;
        }

        return false;
    }

    private void SignIn(System.Action<bool> Callback = null)
    {
        // When the user is already authenticated, nothing happens and Callback is not called.
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success == true)
                {
                    this.SaveLogInStatus(true);

                    this.ReportGameHighScore();

                    if (Callback != null)
                        Callback(true);
                }
                else
                {
                    // A failure writes 0, so the next launch tries to sign in again.
                    this.SaveLogInStatus(false);

                    if (Callback != null)
                        Callback(false);
                }
            });
            return;
        }
    }

    private void SaveLogInStatus(bool success)
    {
        if (success == true)
        {
            PlayerPrefs.SetInt(PLAYER_SIGNED_IN, 1);
        }
        else
        {
            PlayerPrefs.SetInt(PLAYER_SIGNED_IN, 0);
        }
    }

    private void ReportGameHighScore()
    {
        int score = Stats.GetBestScore("Default");
        this.ReportScore(score, LeaderboardID);
    }

    public void SignOut()
    {
        // Signs out of the platform without changing the saved flag, so the next Start does not
        // sign in automatically.
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }

    private void ReportScore(int score, string leaderboardID)
    {
        Social.ReportScore(score, leaderboardID, (bool success) => {

        });
    }

    public void ShowAchievementsUI()
    {
        if (Social.localUser.authenticated == true)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            //Try to sign in first
            this.TryForSignIn(() => {

                Social.ShowAchievementsUI();
            });
        }
    }

    public void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated == true)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            //Try to sign in first
            this.TryForSignIn(() => {

                Social.ShowLeaderboardUI();
            });
        }
    }

    private void TryForSignIn(System.Action Callback)
    {
        // Callback runs only on success, so a failed sign-in leaves the requested screen closed.
        SignIn((bool success) => {

            if (success == true)
            {
                Callback();
            }
        });
    }
}
