/*
 * Checks the game's rule code directly, mostly by setting statics such as ScoreManager.score and
 * calling rule methods. Start gives each case a fresh save, and presses appear only where a scene
 * must be running. Difficulty, stats, score, store, incentive, ad and rate rules are pinned by
 * exact or sampled numbers. The lane-change theory alone skips Start and seeds Unity's random
 * generator itself.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules the game rests on: difficulty, stats, score, store, incentives, ads.</summary>
public class RulesTests
{
    /// <summary>
    /// Each tier step cuts the duration by 0.0375 and adds 0.375 to the height. Score 25 gives 1.5
    /// and 5, and 26 is one step on. 101 is three steps (1.3875, 6.125), 3200 is seven, and 3201 is
    /// eight (1.2, 8). The values are compared as exact floats.
    /// </summary>
    [Theory]
    [InlineData(25, 1.5f, 5f)]
    [InlineData(26, 1.4625f, 5.375f)]
    [InlineData(101, 1.3875f, 6.125f)]
    [InlineData(3200, 1.2375f, 7.625f)]
    [InlineData(3201, 1.2f, 8f)]
    public void JumpsGrowHigherAndFasterByScoreTier(int score, float duration, float height)
    {
        Start();
        ScoreManager.score = score;
        Assert.Equal(duration, Difficulty.GetJumpDuration());
        Assert.Equal(height, Difficulty.GetJumpHeight());
    }

    /// <summary>
    /// At score 69 GetJumpHeight keeps one ball. At 400 each call activates one more ball. The
    /// first call shows ball 1 and plays the clone sound while ball 2 stays off, and the next call
    /// adds ball 2.
    /// </summary>
    [Fact]
    public void SecondAndThirdBallsSplitOffOneAtATimePastTheirScores()
    {
        Start();
        Press("Play");
        ScoreManager.score = 69;
        Difficulty.GetJumpHeight();
        Assert.Equal(1, Difficulty.instance.numberOfActiveBalls);
        ScoreManager.score = 400;
        Difficulty.GetJumpHeight();
        Assert.Equal(2, Difficulty.instance.numberOfActiveBalls);
        Assert.True(BallManager.instance.ballObjects[1].activeSelf && !BallManager.instance.ballObjects[2].activeSelf);
        Assert.True(Logged("sound: sound_clone"));
        Difficulty.GetJumpHeight();
        Assert.Equal(3, Difficulty.instance.numberOfActiveBalls);
        Assert.True(BallManager.instance.ballObjects[2].activeSelf);
    }

    /// <summary>
    /// Seeds the generator with 7 and samples 4000 draws per distance. The shares of straight jumps
    /// and of double changes must each fall within 0.03 of the given rate. A double change never
    /// comes without a change.
    /// </summary>
    [Theory]
    [InlineData(0, 0.5, 0)]
    [InlineData(30, 0.3, 0)]
    [InlineData(150, 0.1, 0.2)]
    [InlineData(450, 0.1, 0.45)]
    [InlineData(700, 0, 0.5)]
    public void LaneChangesGrowWithDistance(int meters, double straight, double doubled)
    {
        UnityEngine.Random.InitState(7);
        int straights = 0, doubles = 0, n = 4000;
        for (int i = 0; i < n; i++)
        {
            bool change = true, twice = true;
            Difficulty.SetLaneJumpProperties(ref change, ref twice, meters);
            if (!change) straights++;
            if (twice) doubles++;
            Assert.False(twice && !change);
        }
        Assert.InRange(straights / (double)n, straight - 0.03, straight + 0.03);
        Assert.InRange(doubles / (double)n, doubled - 0.03, doubled + 0.03);
    }

    /// <summary>
    /// Scores 10 and 15 give 2 games, a total of 25 and an average of 12 by integer division. Times
    /// 30.9 and 20 sum to 50, so the fraction is dropped. A third game of 5 keeps the best at 15,
    /// makes 5 the last score and brings the average to 30 / 3 = 10.
    /// </summary>
    [Fact]
    public void StatsSumAverageAndKeepTheBest()
    {
        Start();
        Stats.UpdateStats(10, 1, 30.9f);
        Stats.UpdateStats(15, 2, 20f);
        Assert.Equal(2, Stats.GetGamePlayed());
        Assert.Equal(25, Stats.GetTotalScore());
        Assert.Equal(12, Stats.GetAverageScore());
        Assert.Equal(50, Stats.GetTimeSpent());
        Assert.Equal(15, Stats.GetBestScore());
        Stats.UpdateStats(5, 0, 1f);
        Assert.Equal(15, Stats.GetBestScore());
        Assert.Equal(5, Stats.GetLastGamePlayScore());
        Assert.Equal(10, Stats.GetAverageScore());
        Assert.False(GreatScoreShare.IsToShowGreatScorePopUp());
    }

    /// <summary>
    /// UpdateScore(5) before Play is ignored. In play, a camera rig at height 5 leaves a score of
    /// 20 unchanged. At 31.5 the score becomes 31, the height truncated.
    /// </summary>
    [Fact]
    public void ScoreOnlyRisesAndOnlyInPlay()
    {
        Start();
        ScoreManager.instance.UpdateScore(5);
        Assert.Equal(0, ScoreManager.score);
        Press("Play");
        ScoreManager.score = 20;
        var rig = CameraFollow.instance.camComponents;
        rig.position = new Vector3(0, 5, 0);
        HeightCalculator.instance.UpdateScoreByDistance();
        Assert.Equal(20, ScoreManager.score);
        rig.position = new Vector3(0, 31.5f, 0);
        HeightCalculator.instance.UpdateScoreByDistance();
        Assert.Equal(31, ScoreManager.score);
    }

    /// <summary>
    /// char3 costs 100. With 99 rubies the buy shows Oops and changes nothing. With one more it
    /// spends the balance to 0 and owns the item. An unknown item id reads a balance of 0.
    /// </summary>
    [Fact]
    public void StoreBuysOnlyWithEnoughRubies()
    {
        Start();
        IStore.Give("vc", 99);
        IStore.Buy("char3");
        Assert.Contains("text PopUpTitle: Oops!", Show());
        Assert.Equal(99, Rubies);
        Assert.False(IStore.IsPurchased("char3"));
        IStore.Give("vc", 1);
        IStore.Buy("char3");
        Assert.Equal(0, Rubies);
        Assert.True(IStore.IsPurchased("char3"));
        Assert.Equal(0, IStore.GetBalance("no-such-item"));
    }

    /// <summary>
    /// One second after start, 2 games played bring no first-time ruby offer and 3 do.
    /// </summary>
    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void FreeRubiesAreOfferedOnceAfterThreeGames(int games, bool offered)
    {
        Start(true, 1, "DefaultgamePlayed\t" + games);
        Wait(1f);
        Assert.Equal(offered, Show().Contains("button GiveFirstTimeFreeRuby"));
    }

    /// <summary>
    /// -1 means no saved offer time: no offer shows, yet the key gets written. Otherwise the time
    /// is saved hoursAgo back in yyyy_M_d_H_m_s form. The bonus shows at 6.01 hours and not at 5.9.
    /// </summary>
    [Theory]
    [InlineData(-1, false)]
    [InlineData(5.9, false)]
    [InlineData(6.01, true)]
    public void TheBonusComesSixHoursAfterTheLastOne(double hoursAgo, bool offered)
    {
        string[] prefs = hoursAgo < 0 ? new string[0] : new[] { "keyDailyOfferTime\t" + DateTime.Now.AddHours(-hoursAgo).ToString("yyyy_M_d_H_m_s") };
        Start(true, 1, prefs);
        Wait(1f);
        Assert.Equal(offered, Show().Contains("button GiveDailyFreeRuby"));
        Assert.True(PlayerPrefs.HasKey("keyDailyOfferTime"));
    }

    /// <summary>
    /// At 3 games played the rule sets a pending periodic revival but no interstitial, and
    /// TakeRevival plays a video and clears it. One more game makes 4 and flips this: interstitial
    /// pending, no revival, no expert revival. RemoveAd clears the pending interstitial and stops
    /// later calls from setting it.
    /// </summary>
    [Fact]
    public void AdRulesSetPendingFlagsByGamesPlayedAndStopOnceAdsAreRemoved()
    {
        Start(true, 1, "DefaultgamePlayed\t3");
        AdExpert.instance.ShowFullScreenAdIfAppropriate();
        Assert.False(AdExpert.IsInterstitialAdPending);
        Assert.True(AdExpert.IsPeriodicVideoRevivalPending);
        AdExpert.TakeRevival();
        Assert.False(AdExpert.IsPeriodicVideoRevivalPending);
        Assert.True(Logged("ads: video played"));
        Stats.UpdateStats(0, 0, 0);
        AdExpert.instance.ShowFullScreenAdIfAppropriate();
        Assert.True(AdExpert.IsInterstitialAdPending);
        Assert.False(AdExpert.IsPeriodicVideoRevivalPending);
        Assert.False(AdExpert.instance.WillOfferExpertRevival());
        AdExpert.instance.RemoveAd();
        Assert.False(AdExpert.IsInterstitialAdPending);
        AdExpert.instance.ShowFullScreenAdIfAppropriate();
        Assert.False(AdExpert.IsInterstitialAdPending);
        Assert.False(AdExpert.instance.IsInterstitialAvailable());
    }

    /// <summary>
    /// It is rate time at 5 games played and not at 6 after one more game. Once Rate is called,
    /// even 10 games are not rate time.
    /// </summary>
    [Fact]
    public void RateTimeComesEveryFifthGameUntilRated()
    {
        Start(true, 1, "DefaultgamePlayed\t5");
        Assert.True(RateApp.instance.IsRateTime());
        Stats.UpdateStats(1, 0, 0);
        Assert.False(RateApp.instance.IsRateTime());
        RateApp.Rate();
        PlayerPrefs.SetInt("DefaultgamePlayed", 10);
        Assert.False(RateApp.instance.IsRateTime());
    }
}
