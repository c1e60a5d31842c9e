// Plain stand-ins for the ad services' SDKs (Unity Ads, Chartboost, Google Mobile Ads), which
// cannot be had here: no ad is ever ready unless a test's own LoadTestAd call says so, and showing
// an ad uses it up.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        static bool ready;

        public static bool isInitialized { get; private set; }
        public static bool isSupported { get { return true; } }
        public static bool allowPrecache;

        public static void Initialize(string appId, bool testMode) { isInitialized = true; }
        public static bool isReady(string zoneId) { return ready; }

        public static void Show(string zoneId, ShowOptions options) {
            ShowResult result = ready ? ShowResult.Finished : ShowResult.Failed;
            ready = false;
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }

        /// <summary>For tests only: an ad is ready.</summary>
        public static void LoadTestAd() { ready = true; }
    }
}

namespace ChartboostSDK {
    public class CBLocation {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost {
        static bool ready;

        public static void cacheInterstitial(CBLocation location) { }
        public static bool hasInterstitial(CBLocation location) { return ready; }
        public static void showInterstitial(CBLocation location) { ready = false; }

        /// <summary>For tests only: an interstitial is cached.</summary>
        public static void LoadTestAd() { ready = true; }
    }
}

namespace GoogleMobileAds.Api {
    public class AdSize { }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() { return false; }
        public void Show() { }
    }
}
