// Stand-in for NGUI's Localization: the current language and a key lookup (no text table is shipped, so keys come back as is).
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	// language -> (key -> text); empty: the game's own table is not in the source.
	static Dictionary<string, Dictionary<string, string>> mDictionary = new Dictionary<string, Dictionary<string, string>>();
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
		Dictionary<string, string> table;
		string text;
		if (key != null && mDictionary.TryGetValue(mLanguage, out table) && table.TryGetValue(key, out text)) return text;
		return key;
	}
}
