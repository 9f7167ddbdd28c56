/*
 * Drives the round lifecycle (starting play or a tutorial, pausing, game over and revival) by
 * setting the static flags in GlobalData and raising static events that other components subscribe
 * to. Game over records the round's score, stars and elapsed seconds and reports them. It then
 * either reloads the gameplay level through one of the revival branches or stays put and may show
 * a full-screen ad. Expert revival spans a scene load: ExpertRevival sets a static flag and
 * reloads, then the next GameManager's Start sees the flag and calls Revival.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; a later GameManager keeps the existing reference and is not
    /// destroyed.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// The empty delegate lets these events be raised with no subscribers and no null check.
    /// </summary>
    public static event Action OnGamePlay = delegate { };
    public static event Action OnGameOver = delegate { };
    public static event Action OnTutorial = delegate { };

    /// <summary>
    /// Reset by GamePlay and Revival; GameOver subtracts it from Time.time to get seconds played,
    /// so after a revival only the time since reviving counts.
    /// </summary>
    private float gameStartTime;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    void Start()
    {
        CheckToRevivePlayer();
    }

    void CheckToRevivePlayer()
    {
        if (GlobalData.isToExpertRevive)
        {
            // Cleared before Revival so the flag, which as a static survives the scene load,
            // triggers a single revival.
            GlobalData.isToExpertRevive = false;
            Revival();
        }
    }

    public void GamePlay()
    {
        GlobalData.isInGamePlay = true;
        GlobalData.isInGameOver = false;
        GlobalData.isInTutorial = false;
        gameStartTime = Time.time;

        ScoreManager.ResetData();

        OnGamePlay();
    }

    public void GameOver()
    {
        // Raised before the flags change, so subscribers still see isInGamePlay as true.
        OnGameOver();
        GlobalData.isInGameOver = true;
        GlobalData.isInGamePlay = false;
        GlobalData.isInTutorial = false;
        GlobalData.isInRevival = false;
        GlobalData.disableMenuUI = false;

        Stats.UpdateStats(
            ScoreManager.score,
            ScoreManager.star,
            Time.time - gameStartTime,
            "Default"
        );

        LeaderboardService.ReportScore();
        AnalyticsService.ReportScore(ScoreManager.score);

        // Every branch but the last reloads the gameplay level; the last stays in the current
        // scene.
        if (GreatScoreShare.IsToShowGreatScorePopUp())
        {
            if (AdExpert.instance.WillOfferExpertRevival())
            {
                AdExpert.instance.ConvertExpertToPeriodicIfAppropriate();
                Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
            }
            else
            {
                Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
            }
        }
        else if (RateApp.instance.IsRateTime())
        {
            if (AdExpert.instance.WillOfferExpertRevival())
            {
                AdExpert.instance.ConvertExpertToPeriodicIfAppropriate();
                Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
            }
            else
            {
                AdExpert.instance.CheckToOfferPeriodicRevival();
                Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
            }
        }
        else
        {
            AdExpert.instance.ShowFullScreenAdIfAppropriate();
        }
    }

    public void Pause()
    {
        Notification.Notify.HideProgressBar();
        Notification.Notify.OpenPopUp(
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.paused)),
            Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume_game)),
            Notification.TYPE.PAUSE
        );

        GlobalData.isInPause = true;
        // A time scale of 0 halts everything driven by scaled Time.deltaTime, including Helper
        // tweens and the GoX and GoY movers.
        Time.timeScale = 0;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        GlobalData.isInPause = false;
    }

    public void Revival()
    {
        AdExpert.TakeRevival();
        GlobalData.isInGamePlay = true;
        GlobalData.isInGameOver = false;
        GlobalData.isInTutorial = false;
        GlobalData.isInRevival = true;
        gameStartTime = Time.time;

        // Takes the score from Stats.GetLastGamePlayScore instead of calling
        // ScoreManager.ResetData as GamePlay does; the display refresh runs only if a ScoreManager
        // instance exists.
        ScoreManager.score = Stats.GetLastGamePlayScore();
        if (ScoreManager.instance)
            ScoreManager.instance.ShowGamePlayScores();

        OnGamePlay();
    }

    public void ExpertRevival()
    {
        GlobalData.isToExpertRevive = true;
        GlobalData.isRevivalScene = true;
        GlobalData.disableMenuUI = true;

        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
    }

    public void Tutorial()
    {
        GlobalData.isInGamePlay = true;
        GlobalData.isInGameOver = false;
        GlobalData.isInTutorial = true;

        ScoreManager.ResetData();

        OnGamePlay();
        OnTutorial();
    }
}
