// Stand-in for NGUI's Localization: the current language and a key lookup (no text table is shipped, so keys come back as is).
using UnityEngine;

public static class Localization
{
	static string mLanguage = "English";

	static Localization ()
	{
		EngineHost.Resetting += () => mLanguage = "English";
	}

	public static string language
	{
		get { return mLanguage; }
		set { mLanguage = value; }
	}

	public static string Get (string key)
	{
		return key;
	}
}
