using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAds : IAdsChain
{
    private const string androidUnitId = "YOUR_ANDROID_AD_UNIT_ID";

    private InterstitialAd interstitial;

    /// <summary>
    /// Creates the interstitial and asks for its first ad.
    /// </summary>
    public void Init()
    {
        interstitial = new InterstitialAd(androidUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public bool IsReady()
    {
        return interstitial.IsLoaded();
    }

    /// <summary>
    /// Shows the loaded interstitial; false when none is loaded.
    /// </summary>
    public bool ShowAds()
    {
        if (!IsReady())
        {
            return false;
        }
        interstitial.Show();
        return true;
    }

    public void Update(){
        
    }
}
