// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): types named by the in-tree client interfaces only.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdSize
	{
	}
}
