// Stand-ins for the ad services the game calls, which can't be had here: Google Mobile Ads (GoogleMobileAds.Api),
// Unity Ads (UnityEngine.Advertisements) and AdColony (global namespace). Ads load at once; showing or removing one
// prints it and a video plays to its end at once. hasFill = false (a test's own setting) makes a network have no video
// to show. Only the members the game calls. Not the ad SDKs.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        private string adUnitId;
        private bool loaded;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public void Show()
        {
            if (loaded)
                Console.WriteLine("Banner ad shows (" + adUnitId + ")");
        }
        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("Banner ad removed (" + adUnitId + ")");
        }
    }

    public class InterstitialAd
    {
        private string adUnitId;
        private bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { Console.WriteLine("Interstitial ad shows (" + adUnitId + ")"); }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool hasFill = true;
        private static bool initialized;

        public static bool isSupported { get { return true; } }
        public static bool isShowing { get { return false; } }
        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady() { return initialized && hasFill; }

        public static void Show(string placementId, ShowOptions options)
        {
            var result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
            if (result == ShowResult.Finished)
                System.Console.WriteLine("Unity Ads video plays to its end");
            options?.resultCallback?.Invoke(result);
        }
    }
}

public static class AdColony
{
    public static bool hasFill = true;
    public static Action<bool> OnVideoFinished;
    private static HashSet<string> zones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones = new HashSet<string>(zoneIds);
    }

    public static bool IsV4VCAvailable(string zoneId) { return hasFill && zones.Contains(zoneId); }

    public static bool ShowV4VC(bool popups, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId))
            return false;
        Console.WriteLine("AdColony video plays to its end");
        OnVideoFinished?.Invoke(true);
        return true;
    }
}
