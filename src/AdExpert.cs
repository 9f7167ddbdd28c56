using System;
using Ads;
using UnityEngine;

/// <summary>
/// The game's ad rules over the ad network: what is pending after a game over, the revival offers
/// (each until the next run starts), and no interstitials once ".removead" is owned.
/// </summary>
public class AdExpert : MonoBehaviour
{
    public static AdExpert instance;

    public static string gameName = IStoreIDS.BUILD_ID;
    public static bool debug = false;

    public static bool isVideoAdPending;
    public static bool IsInterstitialAdPending;
    public static bool IsPeriodicVideoRevivalPending;

    /// <summary>
    /// An interstitial every fourth game over, a periodic revival every third.
    /// </summary>
    private const int GAMES_PER_INTERSTITIAL = 4;
    private const int GAMES_PER_PERIODIC_REVIVAL = 3;

    private bool isAdRemoved;

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    void OnEnable()
    {
        GameManager.OnGamePlay += OnGamePlay;
    }

    void OnDisable()
    {
        GameManager.OnGamePlay -= OnGamePlay;
    }

    /// <summary>
    /// A revival offer lasts until the next run starts.
    /// </summary>
    void OnGamePlay()
    {
        IsPeriodicVideoRevivalPending = false;
    }

    public void InitAdManager()
    {
        AdNetwork.Initialize(gameName);
        CheckToRemoveAd();
    }

    public bool IsVideoAvailable()
    {
        return AdNetwork.IsVideoReady();
    }

    public bool IsInterstitialAvailable()
    {
        return !isAdRemoved && AdNetwork.IsInterstitialReady();
    }

    public void ShowVideoAd(Action<bool> Callback)
    {
        isVideoAdPending = false;

        AdNetwork.ShowVideo((bool finished) =>
        {
            if (Callback != null)
                Callback(finished);
        });
    }

    public void ShowInterstitialAd()
    {
        IsInterstitialAdPending = false;

        if (isAdRemoved)
            return;

        AdNetwork.ShowInterstitial(() => { });
    }

    /// <summary>
    /// A run that reached the best score is worth reviving while a video is ready.
    /// </summary>
    public bool WillOfferExpertRevival()
    {
        return ScoreManager.score > 0 && ScoreManager.score >= Stats.GetBestScore() && IsVideoAvailable();
    }

    public void ConvertExpertToPeriodicIfAppropriate()
    {
        if (WillOfferExpertRevival())
            IsPeriodicVideoRevivalPending = true;
    }

    public void CheckToOfferPeriodicRevival()
    {
        if (Stats.GetGamePlayed() % GAMES_PER_PERIODIC_REVIVAL == 0 && IsVideoAvailable())
            IsPeriodicVideoRevivalPending = true;
    }

    public void ShowFullScreenAdIfAppropriate()
    {
        if (Stats.GetGamePlayed() % GAMES_PER_INTERSTITIAL == 0 && !isAdRemoved)
            IsInterstitialAdPending = true;

        CheckToOfferPeriodicRevival();
        Navigation.instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
    }

    public static void TakeRevival()
    {
        IsPeriodicVideoRevivalPending = false;
        instance.ShowVideoAd(null);
    }

    public void RemoveAd()
    {
        isAdRemoved = true;
        IsInterstitialAdPending = false;
    }

    public static void CheckToRemoveAd()
    {
        if (IStore.IsPurchased(IStoreIDS.REMOVE_AD))
            instance.RemoveAd();
    }
}
