/*
 * Small static helpers: IsInternet reports whether any network is reachable, and GetCountryCode
 * turns the saved LanguageIndex into a two-letter code.
 */
using UnityEngine;

public class iOSBasicPlugin {

	public static bool IsInternet ()
	{
		//true if internet is reachable
		return (Application.internetReachability != NetworkReachability.NotReachable);
	}

	public static string GetCountryCode ()
	{
		// Fallback for any index outside 0 to 11, such as a negative value.
		string result = "US";

		// Each comparison reads the index anew through PersistenceData.Instance; the first match
		// returns.
		if( PersistenceData.Instance.SaveData.LanguageIndex == 0 ){
			return "US";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 1 ){
			return "ES";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 2 ){
			return "DE";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 3 ){
			return "FR";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 4 ){
			return "PL";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 5 ){
			return "PT";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 6 ){
			return "RU";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 7 ){
			// Indexes 7 and 10 both map to CN.
			return "CN";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 8 ){
			return "KR";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 9 ){
			return "JP";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 10 ){
			return "CN";
		}
		if( PersistenceData.Instance.SaveData.LanguageIndex == 11 ){
			return "IT";
		}

		return result;
	}
}
