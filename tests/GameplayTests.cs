/*
 * Plays the Gameplay scene end to end through the Play helpers. Each test calls Start for a fresh
 * save folder with its static bool fields reset. It then drives the host with presses, taps at
 * world points, waits and the KeepBouncing auto-player, and reads results from the show listing,
 * the engine log and the game's statics. Runs that need a pickup or a score bounce until a
 * condition holds, up to a time cap. LoseRun ends a run by stepping frames without tapping until
 * the menu is back.
 */
using System;
using System.Linq;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The Gameplay scene, driven through the example's commands.</summary>
public class GameplayTests
{
    /// <summary>
    /// The prefs seed a last score of 7 and a best of 12. The Play button is absent right after
    /// start and present after 1.5 seconds, so the menu's slide-in must finish within that time.
    /// The ruby count reads 0 because no balance is seeded.
    /// </summary>
    [Fact]
    public void MenuSlidesInWithScoresAndIncentives()
    {
        Start(true, 1, "lastScore\t7", "DefaultbestScore\t12");
        Assert.DoesNotContain("button Play", Show());
        Wait(1.5f);
        string shown = Show();
        Assert.Contains("text LastScore: SCORE 7m", shown);
        Assert.Contains("text BestScore: BEST 12m", shown);
        Assert.Contains("button Play", shown);
        Assert.Contains("text RubyCount: 0", shown);
    }

    /// <summary>
    /// Bounces for up to 40 seconds until the score passes 25. The camera line is formatted with
    /// the invariant culture and two decimals so it matches the listing whatever the locale. Pillar
    /// 0 must hold a slice above FirstSliceY plus 16 slice distances, which only recycling puts
    /// there, and Engine.errors must stay empty for the whole run.
    /// </summary>
    [Fact]
    public void ARunBouncesClimbsRecyclesAndScores()
    {
        Start();
        Press("Play");
        Wait(0.5f);
        Assert.DoesNotContain("button Play", Show());
        Assert.Contains("text GamePlayScore: 0m", Show());
        KeepBouncing(40f, () => ScoreManager.score > 25);
        Assert.True(ScoreManager.score > 25, "score " + ScoreManager.score);
        string shown = Show();
        Assert.Contains("text GamePlayScore: " + ScoreManager.score + "m", shown);
        Assert.Contains("camera y=" + Camera.main.transform.position.y.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), shown);
        Assert.True(Slices(0).Any(s => s.transform.position.y > GameplayScene.FirstSliceY + 16 * GameplayScene.SliceDistance), "recycled to the top");
        Assert.True(Active<Slice>().Any(s => s.isToRotateAndFall), "the faller tips slices");
        Assert.Empty(Engine.errors);
    }

    /// <summary>
    /// The tap at x 2.5 slides the right slice, then the tap at -2 slides the left one, and only
    /// the left stays out. The tap at x 0.4 works the middle pillar, then waits up to 60 frames for
    /// the jump. The slid-out middle slice bobs on that bounce and stops within half a second.
    /// </summary>
    [Fact]
    public void SlidingKeepsOneSliceOutPerBallAndABounceBobsIt()
    {
        Start();
        Press("Play");
        Cmd("tap 2.5 -1.2");
        Cmd("tap -2 0");
        Wait(0.3f);
        var shown = Show();
        Assert.Contains("slice Left y=0.00", shown);
        Assert.DoesNotContain("slice Right", shown);
        Cmd("tap 0.4 1.2");
        for (int i = 0; i < 60 && !BallManager.instance.ballScripts[0].isBallJumped; i++) Wait(1 / 60f);
        var slice = Slices(1).Single(s => s.isOutSide);
        Assert.True(slice.isToBounce);
        Wait(0.5f);
        Assert.False(slice.isToBounce);
    }

    /// <summary>
    /// Bounces for up to 60 seconds until a ruby is active, and expects the first one between
    /// scores 18 and 30. SlideUnder taps the nearest pillar's highest slice more than 1 unit below
    /// the ruby, then up to 300 frames pass for the catch. The catch raises the HUD star and the
    /// store's vc balance to 1 and drops the ruby from the listing. Sliding under its old spot
    /// again adds nothing.
    /// </summary>
    [Fact]
    public void RubyCaughtByASlidOutSliceCountsOnHudAndInTheStore()
    {
        Start();
        Press("Play");
        KeepBouncing(60f, () => Active<Ruby>().Any());
        var ruby = Active<Ruby>().First();
        Assert.InRange(ScoreManager.score, 18, 30);
        Assert.Contains(Listed("ruby", ruby.transform), Show());
        SlideUnder(ruby.transform);
        for (int i = 0; i < 300 && ScoreManager.star == 0; i++) Wait(1 / 60f);
        Assert.Equal(1, ScoreManager.star);
        Assert.Equal(1, Rubies);
        Assert.Contains("text GamePlayStar: 1", Show());
        Assert.DoesNotContain(Listed("ruby", ruby.transform), Show());
        SlideUnder(ruby.transform);
        Wait(0.5f);
        Assert.Equal(1, ScoreManager.star);
        Assert.Equal(1, Rubies);
    }

    /// <summary>
    /// After a boost is caught, the camera height, top ball height, spawn distance and slid-out
    /// count serve as baselines. A tap on the right pillar during the boost must not change the
    /// slid-out count. After 2.1 seconds the boost is over and the first ball sits 20 to 26 units
    /// above the old top. The camera has risen more than 15, and the travelled distance equals the
    /// score less the spawn distance less 25.
    /// </summary>
    [Fact]
    public void BoostLiftsTheBallsAndHoldsDropsAndTaps()
    {
        Start();
        Press("Play");
        KeepBouncing(90f, () => Active<Boost>().Any());
        var boost = Active<Boost>().First();
        SlideUnder(boost.transform);
        for (int i = 0; i < 300 && !BallManager.instance.isBoosting; i++) Wait(1 / 60f);
        Assert.True(BallManager.instance.isBoosting);
        Assert.True(Logged("sound: sound_power"));
        Assert.DoesNotContain(Listed("boost", boost.transform), Show());
        float cameraStart = Camera.main.transform.position.y;
        float top = BallManager.instance.MaxHeightInActiveBalls();
        var ball = BallManager.instance.ballScripts[0];
        int spawned = ball.spwanedAtDistance;
        int outBefore = Active<Slice>().Count(s => s.isOutSide);
        Cmd("tap 2.5 " + (int)Camera.main.transform.position.y);
        Assert.Equal(outBefore, Active<Slice>().Count(s => s.isOutSide));
        Wait(2.1f);
        Assert.False(BallManager.instance.isBoosting);
        Assert.InRange(BallManager.instance.ballTransforms[0].position.y, top + 20, top + 26);
        Assert.True(Camera.main.transform.position.y > cameraStart + 15);
        Assert.True(ball.isToFreeFallAfterBoost);
        Assert.Equal(ScoreManager.score - spawned - 25, ball.distanceTravelled);
    }

    /// <summary>
    /// Ends a run past score 10 without tapping. The saved last score may exceed the score read
    /// before LoseRun by up to 8, because frames keep stepping until the run ends. On this first
    /// game the best equals the last score, one game is counted and the leaderboard holds the last
    /// score. The theme index advances by one modulo 3, so 2 becomes 0.
    /// </summary>
    [Fact]
    public void GameOverSavesStatsReportsAndReloadsTheMenu()
    {
        Start();
        int theme = ThemeManager.themeIndex;
        Press("Play");
        KeepBouncing(30f, () => ScoreManager.score > 10);
        int score = ScoreManager.score;
        LoseRun();
        Assert.True(Logged("sound: sound_GameOver"));
        Assert.True(Logged("analytics: game_over score=" + Stats.GetLastGamePlayScore()));
        Assert.InRange(Stats.GetLastGamePlayScore(), score, score + 8);
        Assert.Equal(1, Stats.GetGamePlayed());
        Assert.Equal(Stats.GetLastGamePlayScore(), Stats.GetBestScore());
        Assert.True(Stats.GetTimeSpent() > 2);
        Assert.Equal(Stats.GetLastGamePlayScore(), PlayGamesPlatform.Instance.scores[LeaderboardService.LEADERBOARD_ID]);
        Assert.Equal((theme + 1) % 3, ThemeManager.themeIndex);
        Assert.False(GlobalData.isInGamePlay);
        Assert.Contains("text LastScore: SCORE " + Stats.GetLastGamePlayScore() + "m", Show());
        Assert.Contains("text BestScore: BEST " + Stats.GetBestScore() + "m", Show());
    }

    /// <summary>
    /// The first run sets the first best, yet no BestScoreBadge appears. The second run bounces
    /// until it tops the saved best by more than 2. Losing that run must show the badge and its
    /// text and play the high-score sound.
    /// </summary>
    [Fact]
    public void BestScoreIsCelebratedFromTheSecondBestOn()
    {
        Start();
        Press("Play");
        KeepBouncing(30f, () => ScoreManager.score > 3);
        LoseRun();
        Assert.False(Find("BestScoreBadge") != null);
        Press("Play");
        KeepBouncing(30f, () => ScoreManager.score > Stats.GetBestScore() + 2);
        LoseRun();
        Assert.NotNull(Find("BestScoreBadge"));
        Assert.NotNull(Find("BestScoreText"));
        Assert.True(Logged("sound: sound_HighScore"));
    }

    /// <summary>
    /// The seeded prefs feed the stats panel. 135 seconds spent shows as 2M 15S, that is 2 × 60 +
    /// 15.
    /// </summary>
    [Fact]
    public void StatsPanelShowsTheSavedFigures()
    {
        Start(true, 1, "DefaultbestScore\t40", "DefaultgamePlayed\t3", "DefaulttotalScore\t70", "DefaultaverageScore\t23", "DefaulttimeSpent\t135");
        Press("ShowSettings");
        Wait(1.5f);
        string shown = Show();
        Assert.Contains("text StatsBest: 40", shown);
        Assert.Contains("text StatsGamesPlayed: 3", shown);
        Assert.Contains("text StatsTotal: 70", shown);
        Assert.Contains("text StatsAverage: 23", shown);
        Assert.Contains("text StatsTime: 2M 15S", shown);
    }

    /// <summary>
    /// Start(false) omits the tutorial-played pref, so Play opens the tutorial with the first ball
    /// frozen and the hand shown. Neither the left-pillar tap nor the middle-pillar tap above the
    /// ball frees it. Only the middle tap below it does, and that tap also hides the hand. After 3
    /// seconds the ball has jumped and frozen again with the score still 0, and the tutorial
    /// reopens from settings.
    /// </summary>
    [Fact]
    public void TutorialFreezesTheBallAndTakesOnlyATapBelowItInItsPillar()
    {
        Start(false);
        Press("Play");
        Wait(1.5f);
        var ball = BallManager.instance.ballScripts[0];
        Assert.True(ball.isBallFrozen);
        Assert.NotNull(Find("Hand"));
        Assert.Contains("button TutorialDone", Show());
        Cmd("tap -2 -1.2");
        Cmd("tap 0.4 1.2");
        Assert.True(ball.isBallFrozen);
        Cmd("tap 0.4 -1.2");
        Assert.False(ball.isBallFrozen);
        Assert.Null(Find("Hand"));
        Wait(1.5f);
        Wait(1.5f);
        Assert.True(ball.isBallJumped);
        Assert.True(ball.isBallFrozen);
        Assert.Equal(0, ScoreManager.score);
        Press("TutorialDone");
        Wait(1f);
        Assert.False(GlobalData.isInGamePlay);
        Assert.Contains("button Play", Show());
        Press("ShowSettings");
        Wait(1.5f);
        Press("Tutorial");
        Wait(1.5f);
        Assert.Contains("text TutorialTitle", Show());
        Assert.True(BallManager.instance.ballScripts[0].isBallFrozen);
        Press("TutorialDone");
        Wait(1f);
        Assert.Contains("button Play", Show());
    }

    /// <summary>
    /// Pause sets the time scale to 0, and the ball's height stays exactly the same through a
    /// second of waiting. Closing the popup restores a scale of 1, and half a second later the ball
    /// is lower.
    /// </summary>
    [Fact]
    public void PauseStopsTimeUntilThePopupCloses()
    {
        Start();
        Press("Play");
        Press("Pause");
        Assert.Contains("text PopUpTitle: Paused", Show());
        Assert.Equal(0, Time.timeScale);
        float y = BallManager.instance.ballTransforms[0].position.y;
        Wait(1f);
        Assert.Equal(y, BallManager.instance.ballTransforms[0].position.y);
        Press("ClosePopUp");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("PopUpTitle", Show());
        Wait(0.5f);
        Assert.True(BallManager.instance.ballTransforms[0].position.y < y);
    }

    /// <summary>
    /// The first run ends past score 8 and offers Resume. A run lost at once saves a last score of
    /// 0 and shows no Resume. A third run past 3 offers it again. Resume plays a video, re-enters
    /// play in revival mode at the last score and clears the periodic revival flag.
    /// </summary>
    [Fact]
    public void RevivalAfterANewBestContinuesFromTheLastScore()
    {
        Start();
        Assert.True(Logged("ads: initialized for " + IStoreIDS.BUILD_ID));
        Press("Play");
        KeepBouncing(30f, () => ScoreManager.score > 8);
        LoseRun();
        Assert.Contains("button Resume", Show());
        Press("Play");
        LoseRun();
        Assert.Equal(0, Stats.GetLastGamePlayScore());
        Assert.DoesNotContain("button Resume", Show());
        Press("Play");
        KeepBouncing(30f, () => ScoreManager.score > 3);
        LoseRun();
        int last = Stats.GetLastGamePlayScore();
        Assert.Contains("button Resume", Show());
        Press("Resume");
        Assert.True(Logged("ads: video played"));
        Assert.True(GlobalData.isInGamePlay && GlobalData.isInRevival);
        Assert.Equal(last, ScoreManager.score);
        Assert.Contains("text GamePlayScore: " + last + "m", Show());
        Assert.False(AdExpert.IsPeriodicVideoRevivalPending);
    }

    /// <summary>
    /// With a saved last score of 30, the ExpertRevival press is back in play in revival mode
    /// within 0.2 seconds, at score 30 and without the Play button.
    /// </summary>
    [Fact]
    public void ExpertRevivalReloadsAndRevives()
    {
        Start(true, 1, "lastScore\t30");
        Press("ExpertRevival");
        Wait(0.2f);
        Assert.True(GlobalData.isInGamePlay && GlobalData.isInRevival);
        Assert.Equal(30, ScoreManager.score);
        Assert.DoesNotContain("button Play", Show());
    }

    /// <summary>
    /// Setting both pending flags before a reload must play both ads and clear both flags. After
    /// the remove-ad item is paid and bought, the log is cleared so the earlier interstitial line
    /// cannot match. A pending interstitial then no longer plays on reload, while WatchAd still
    /// plays a video.
    /// </summary>
    [Fact]
    public void PendingAdsPlayOnReloadAndInterstitialsStopOnceAdsAreRemoved()
    {
        Start();
        AdExpert.IsInterstitialAdPending = true;
        AdExpert.isVideoAdPending = true;
        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
        Wait(0.1f);
        Assert.True(Logged("ads: interstitial played") && Logged("ads: video played"));
        Assert.False(AdExpert.IsInterstitialAdPending || AdExpert.isVideoAdPending);

        Market.MarkPaid(IStoreIDS.BUILD_ID + ".removead");
        Press("RemoveAd");
        Engine.log.Clear();
        AdExpert.IsInterstitialAdPending = true;
        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
        Wait(0.1f);
        Assert.False(Logged("ads: interstitial played"));
        Press("WatchAd");
        Assert.True(Logged("ads: video played"));
    }

    /// <summary>
    /// MusicToggle zeroes AudioListener volume and shows soundOff, and BgMusicToggle shows
    /// musicOff. With music off, a second MusicToggle press leaves the background track stopped.
    /// After a third press and a reload, the toggle still shows soundOff and SOUND_KEY reads 1.
    /// ResetGameData clears the best of 40 and sets the toggle back to soundOn.
    /// </summary>
    [Fact]
    public void SettingsSlideAndSoundTogglesPersistAndResetClearsData()
    {
        Start(true, 1, "DefaultbestScore\t40");
        Press("ShowSettings");
        Wait(1.5f);
        Assert.Contains("button MusicToggle", Show());
        Press("PlaySound");
        Assert.True(Logged("sound: sound_Button"));
        Press("MusicToggle");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soundOff", Find("MusicToggle").GetComponent<Image>().sprite.name);
        Press("BgMusicToggle");
        Assert.Equal("musicOff", Find("BgMusicToggle").GetComponent<Image>().sprite.name);
        Press("MusicToggle");
        Assert.False(SoundManager.instance.sound_Bg.isPlaying);
        Press("MusicToggle");
        Press("CloseSettings");
        Wait(1.5f);
        Assert.DoesNotContain("button MusicToggle", Show());
        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
        Wait(0.1f);
        Assert.Equal("soundOff", Find("MusicToggle").GetComponent<Image>().sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt(SoundManager.SOUND_KEY));
        Press("ShowSettings");
        Wait(1.5f);
        Press("ResetGameData");
        Wait(0.1f);
        Assert.Equal(0, Stats.GetBestScore());
        Assert.Equal("soundOn", Find("MusicToggle").GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// The local user is signed in from the start, and bouncing past 30 sets the checked
    /// achievement to 100. After SignOut, pressing Leaderboard signs in again and logs the best
    /// score. Achievement then logs the achievement at 100.
    /// </summary>
    [Fact]
    public void SocialSignsInShowsBoardsUnlocksAchievementsAndSignsOut()
    {
        Start();
        Assert.True(Social.localUser.authenticated);
        Press("Play");
        KeepBouncing(40f, () => ScoreManager.score > 30);
        Assert.Equal(100, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_SCORE_25_PLACEHOLDER"]);
        LoseRun();
        Press("ShowSettings");
        Wait(1.5f);
        Press("SignOut");
        Assert.False(Social.localUser.authenticated);
        Press("Leaderboard");
        Assert.True(Social.localUser.authenticated);
        Assert.True(Logged("play games: leaderboard LEADERBOARD_ID_PLACEHOLDER=" + Stats.GetBestScore()));
        Press("Achievement");
        Assert.True(Logged("play games: achievements ACHIEVEMENT_ID_SCORE_25_PLACEHOLDER=100"));
    }

    /// <summary>
    /// Rate and Moregames are pressed on the menu and the two page-link buttons in settings. Each
    /// press must log an open-url line with its constant, and more games also logs an analytics
    /// event.
    /// </summary>
    [Fact]
    public void LinksOpenTheirPages()
    {
        Start();
        Wait(1.5f);
        Press("Rate");
        Press("Moregames");
        Press("ShowSettings");
        Wait(1.5f);
        Press("FbLike");
        Press("LikeCyravanOnFacebook");
        Assert.True(Logged("open url: " + CONSTANT.RATE_URL));
        Assert.True(Logged("open url: " + CONSTANT.MORE_GAMES_URL) && Logged("analytics: more_games_clicked"));
        Assert.True(Logged("open url: " + CONSTANT.FB_PAGE_LINK));
        Assert.True(Logged("open url: " + FacebookService.FB_CYRAVAN_PAGE_LINK));
    }

    /// <summary>
    /// With a best of 42, Share first requests the write-storage permission. It then shares a 1080
    /// × 1920 PNG whose text carries the best score.
    /// </summary>
    [Fact]
    public void ShareAsksForThePermissionThenSharesTheBestScore()
    {
        Start(true, 1, "DefaultbestScore\t42");
        Wait(1.5f);
        Press("Share");
        Wait(2f);
        Assert.True(Logged("requestPermission(android.permission.WRITE_EXTERNAL_STORAGE)"));
        Assert.True(Logged("shareImage(Share | I just managed a score of 42m! Can you beat it? | png 1080x1920"));
    }

    /// <summary>
    /// char0 is owned from the start. An unpaid remove-ad buy shows Oops and leaves the item
    /// unowned. Once the market entry, prefixed with BUILD_ID, is marked paid, the same press shows
    /// Congratulations. The item then counts as purchased by its suffix alone, and interstitials
    /// become unavailable.
    /// </summary>
    [Fact]
    public void StoreGivesTheFirstCharacterAndTheMarketAnswersUnpaid()
    {
        Start();
        Assert.True(IStore.IsPurchased("char0"));
        Press("ShowSettings");
        Wait(1.5f);
        Press("RemoveAd");
        Assert.Contains("text PopUpTitle: Oops!", Show());
        Assert.False(IStore.IsPurchased(".removead"));
        Press("ClosePopUp");
        Press("RestorePurchase");
        Assert.Contains("text PopUpMessage: All your items are restored.", Show());
        Press("ClosePopUp");
        Market.MarkPaid(IStoreIDS.BUILD_ID + ".removead");
        Press("RemoveAd");
        Assert.Contains("text PopUpTitle: Congratulations!", Show());
        Assert.True(IStore.IsPurchased(".removead"));
        Assert.False(AdExpert.instance.IsInterstitialAvailable());
    }

    /// <summary>
    /// An offer time 7 hours back, in the pref's yyyy_M_d_H_m_s form, passes the 6-hour gap, and 3
    /// games make the first-time offer due. Rubies go 0 → 80 → 105 → 130 once the video ends. After
    /// a reload both offers are gone. The random character costs 100, leaving 30, adds a second
    /// owned character and dresses the first ball in it.
    /// </summary>
    [Fact]
    public void IncentivesGiveRubiesAndARandomCharacter()
    {
        string sevenHoursAgo = DateTime.Now.AddHours(-7).ToString("yyyy_M_d_H_m_s");
        Start(true, 1, "DefaultgamePlayed\t3", "keyDailyOfferTime\t" + sevenHoursAgo);
        Wait(1.5f);
        Press("GiveFirstTimeFreeRuby");
        Assert.Equal(80, Rubies);
        Press("GiveDailyFreeRuby");
        Assert.Equal(105, Rubies);
        Press("ShowVideoForRuby");
        Wait(1.1f);
        Assert.Equal(130, Rubies);
        Assert.Contains("text RubyCount: 130", Show());
        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
        Wait(1.5f);
        Assert.DoesNotContain("button GiveFirstTimeFreeRuby", Show());
        Assert.DoesNotContain("button GiveDailyFreeRuby", Show());
        Press("GiveRandomCharacter");
        Assert.Equal(30, Rubies);
        Assert.Equal(2, PurchaseManager.instance.playerData.Count(p => IStore.IsPurchased(p.storeId)));
        Assert.NotNull(BallManager.instance.ballScripts[0].character.body.holder.Find(PurchaseManager.instance.lastPlayerStoreId));
    }

    /// <summary>
    /// 100 rubies are given before the reload and 50 taken after, so the press finds 50. The
    /// Incentives panel must be off its rest position of (0, -600, 0) right after the press and
    /// back there half a second later. No second character is owned.
    /// </summary>
    [Fact]
    public void RandomCharacterWhenShortShakesWithTheNotEnoughSound()
    {
        Start();
        IStore.Give("vc", 100);
        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
        Wait(1.5f);
        IStore.Give("vc", -50);
        Press("GiveRandomCharacter");
        Assert.True(Logged("sound: sound_NotEnoughRuby"));
        Assert.NotEqual(Vector3.zero, Find("Incentives").transform.localPosition - new Vector3(0, -600, 0));
        Wait(0.5f);
        Assert.Equal(new Vector3(0, -600, 0), Find("Incentives").transform.localPosition);
        Assert.Equal(1, PurchaseManager.instance.playerData.Count(p => IStore.IsPurchased(p.storeId)));
    }
}
