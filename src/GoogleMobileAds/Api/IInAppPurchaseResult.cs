/*
 * Purchase result that exposes the product id and a call to finish the purchase.
 */
namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult
	{
		string ProductId
		{
			get;
		}

		void FinishPurchase();
	}
}
