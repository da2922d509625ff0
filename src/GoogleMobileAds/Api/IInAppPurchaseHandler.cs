/*
 * Purchase handler contract: supplies an Android key, receives finished results and accepts or
 * rejects SKUs.
 */
namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseHandler
	{
		string AndroidPublicKey
		{
			get;
		}

		void OnInAppPurchaseFinished(IInAppPurchaseResult result);

		bool IsValidPurchase(string sku);
	}
}
