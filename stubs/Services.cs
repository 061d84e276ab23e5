// Stand-ins for the outside services that the game calls: Unity Ads, ConsoliAds, GameAnalytics and
// the store's wallet (SIS). None is the real service: ads are never shown, nothing is sent, and
// nothing is ever bought; each call writes a line, and an ad's reward comes on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        /// <summary>The ad counts as watched to the end; its callback comes on the next frame, never inside Show.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Advertisement: Show " + placementId);
            Engine.Later(() => options.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Complete, Fail, Rate }

    public static class GameAnalytics
    {
        public static void Initialize() => Console.WriteLine("GameAnalytics: Initialize");
        public static void StartSession() => Console.WriteLine("GameAnalytics: StartSession");
        public static void EndSession() => Console.WriteLine("GameAnalytics: EndSession");
        public static void NewProgressionEvent(GAProgressionStatus status, params string[] progression) =>
            Console.WriteLine("GameAnalytics: " + status + " " + string.Join(" / ", progression));
    }
}

namespace SIS
{
    /// <summary>
    /// Billing stand-in: funds per currency, kept in PlayerPrefs so that they last across scenes.
    /// No product is ever bought; only a test's own call may mark one.
    /// </summary>
    public static class DBManager
    {
        static readonly HashSet<string> bought = new HashSet<string>();

        public static int GetFunds(string currency) => PlayerPrefs.GetInt("funds " + currency);
        public static void IncreaseFunds(string currency, int amount) => PlayerPrefs.SetInt("funds " + currency, GetFunds(currency) + amount);
        public static bool isPurchased(string productId) => bought.Contains(productId);

        internal static void SetPurchased(string productId, bool purchased)
        {
            if (purchased) bought.Add(productId); else bought.Remove(productId);
        }
    }
}

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;
    bool rewardedLoaded;

    public void initialize(bool userConsent) => Console.WriteLine("ConsoliAds: initialize " + userConsent);
    public void ShowInterstitial(int sceneIndex) => Console.WriteLine("ConsoliAds: ShowInterstitial " + sceneIndex);

    public void LoadRewarded(int sceneIndex)
    {
        Console.WriteLine("ConsoliAds: LoadRewarded " + sceneIndex);
        rewardedLoaded = true;
    }

    /// <summary>A loaded video counts as watched to the end: the event comes on the next frame.</summary>
    public void ShowRewardedVideo(int sceneIndex)
    {
        Console.WriteLine("ConsoliAds: ShowRewardedVideo " + sceneIndex);
        if (rewardedLoaded)
        {
            rewardedLoaded = false;
            Engine.Later(() => onRewardedVideoAdCompletedEvent?.Invoke());
        }
    }
}
