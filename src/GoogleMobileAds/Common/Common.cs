/*
 * Internal contracts for ad clients: interstitial and banner clients are created with an ad unit
 * id, then loaded with an AdRequest and shown, hidden or destroyed, while IAdListener exposes a
 * callback for each stage of an ad's lifecycle.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	#region Interfaces

	internal interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);

		void LoadAd(AdRequest request);

		bool IsLoaded();

		void ShowInterstitial();

		void DestroyInterstitial();
	}

	internal interface IGoogleMobileAdsBannerClient
	{
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		void LoadAd(AdRequest request);

		void ShowBannerView();

		void HideBannerView();

		void DestroyBannerView();
	}

	internal interface IAdListener
	{
		void FireAdLoaded();

		void FireAdFailedToLoad(string message);

		void FireAdOpened();

		void FireAdClosing();

		void FireAdClosed();

		void FireAdLeftApplication();
	}

	#endregion
}
