/*
 * Gender values with explicit numbers; Unknown is 0, so it is the default.
 */
namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2
	}
}
