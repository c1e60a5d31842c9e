using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds:IAdsChain
{
    private const string iOSAppId = "YOUR_IOS_GAME_ID";
    private const string androidAppId = "YOUR_ANDROID_GAME_ID";

    public static UnityAds ins;

    public UnityAds()
    {
    }

    /// <summary>
    /// Returns early when already initialized so Initialize is not called twice; on unsupported
    /// platforms nothing is initialized.
    /// </summary>
    public void Init()
    {
        // Check if Unity Ads is already initialized
        if (Advertisement.isInitialized)
        {
            Debug.LogWarning("Unity Ads is already initialized.");
            return;
        }

        // Check if Unity Ads is supported on the current platform
        if (Advertisement.isSupported)
        {
            // Lets the ad service cache ads ahead of time, so one can be ready when requested.
            Advertisement.allowPrecache = true;

            // Initialize Unity Ads
#if UNITY_IOS
            Advertisement.Initialize(iOSAppId, false);
#else
            Advertisement.Initialize(androidAppId, false);
#endif
        }
    }

    public bool PlayVideoAds()
    {
        // Shows nothing and returns false when no ad is ready.
        if (Advertisement.isReady(null))
        {
            bool resultBool = true;
            var options = new ShowOptions();
            // Keeps the game paused while the ad is on screen.
            options.pause = true;
            // Failed clears the flag; Skipped and Finished both leave it true.
            options.resultCallback = result =>
            {
                switch (result)
                {
                    case ShowResult.Failed:
                        resultBool = false;
                        break;
                    case ShowResult.Skipped:
                        resultBool = true;
                        break;
                    case ShowResult.Finished:
                        resultBool = true;
                        break;
                }
            };
            Advertisement.Show(null, options);
            return resultBool;
        }
        return false;
    }

    public bool IsReady()
    {
        return Advertisement.isReady(null);
    }

    /// <summary>
    /// Unlike PlayVideoAds, this shows an ad without checking readiness first.
    /// </summary>
    public bool ShowAds()
    {
        bool resultBool = true;
        var options = new ShowOptions();
        options.pause = true;
        options.resultCallback = result =>
        {
            switch (result)
            {
                case ShowResult.Failed:
                    resultBool = false;
                    break;
                case ShowResult.Skipped:
                    resultBool = true;
                    break;
                case ShowResult.Finished:
                    resultBool = true;
                    break;
            }
        };
        Advertisement.Show(null, options);

        return resultBool;
    }

    public void Update(){
        
    }
}
