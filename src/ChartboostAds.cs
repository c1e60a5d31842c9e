using UnityEngine;
using ChartboostSDK;

public class ChartboostAds : IAdsChain
{
    /// <summary>
    /// Caches an interstitial at the default location, so one can be ready when requested.
    /// </summary>
    public void Init()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public bool IsReady()
    {
        return Chartboost.hasInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Shows the cached interstitial; false when none is cached.
    /// </summary>
    public bool ShowAds()
    {
        if (!IsReady())
        {
            return false;
        }
        Chartboost.showInterstitial(CBLocation.Default);
        return true;
    }

    public void Update(){
        
    }
}
