// Stand-in for the ad network: its video and interstitial are always ready and "play" at once
// (logged), then report finished.
using System;
using UnityEngine;

namespace Ads
{
    public static class AdNetwork
    {
        public static void Initialize(string appName) => Debug.Log("ads: initialized for " + appName);
        public static bool IsVideoReady() => true;
        public static bool IsInterstitialReady() => true;

        public static void ShowVideo(Action<bool> finished)
        {
            Debug.Log("ads: video played");
            finished(true);
        }

        public static void ShowInterstitial(Action finished)
        {
            Debug.Log("ads: interstitial played");
            finished();
        }
    }
}
