/*
 * Internal interstitial client contract: create it by unit id, load a request, check readiness
 * with IsLoaded, then show or destroy it, and register a purchase listener with its Android key.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);

		void LoadAd(AdRequest request);

		bool IsLoaded();

		void ShowInterstitial();

		void DestroyInterstitial();

		void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
	}
}
