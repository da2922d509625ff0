// Stand-in for Stan's Assets Ultimate Mobile / Google Mobile Ad (UM_AdManager, GADBannerSize, GoogleMobileAdSettings): ads load at once and show nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize
{
	SMART_BANNER = 2
}

public class GoogleMobileAdSettings : ScriptableObject
{
	private static GoogleMobileAdSettings instance;

	static GoogleMobileAdSettings()
	{
		EngineHost.Resetting += () => instance = null;
	}

	public string IOS_InterstisialsUnitId = string.Empty;
	public string Android_InterstisialsUnitId = string.Empty;

	public static GoogleMobileAdSettings Instance
	{
		get
		{
			if (instance == null)
			{
				instance = ScriptableObject.CreateInstance<GoogleMobileAdSettings>();
			}
			return instance;
		}
	}
}

public static class UM_AdManager
{
	private static bool inited;
	private static bool interstitialLoaded;
	private static Dictionary<int, bool> banners = new Dictionary<int, bool>();

	static UM_AdManager()
	{
		EngineHost.Resetting += () => {
			inited = false;
			interstitialLoaded = false;
			banners.Clear();
			InterstitialsShown = 0;
			ResetActions();
		};
	}

	public static event Action OnInterstitialLoaded = delegate {};
	public static event Action<int> OnInterstitialLoadFail = delegate {};
	public static event Action OnInterstitialClosed = delegate {};

	// Host side: how many interstitials were shown since the last EngineHost.Reset.
	public static int InterstitialsShown { get; private set; }

	public static void Init()
	{
		inited = true;
	}

	public static void ResetActions()
	{
		OnInterstitialLoaded = delegate {};
		OnInterstitialLoadFail = delegate {};
		OnInterstitialClosed = delegate {};
	}

	public static void LoadInterstitialAd()
	{
		if (!inited)
		{
			OnInterstitialLoadFail(0);
			return;
		}
		// Loads succeed inside the call, raising OnInterstitialLoaded before it returns, where a
		// real ad network loads and reports later.
		interstitialLoaded = true;
		OnInterstitialLoaded();
	}

	public static void ShowInterstitialAd()
	{
		if (!interstitialLoaded)
		{
			return;
		}
		interstitialLoaded = false;
		InterstitialsShown++;
		Debug.Log("UM_AdManager stand-in: interstitial shown");
		// Closed fires at once, not when a player dismisses a real interstitial.
		OnInterstitialClosed();
	}

	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		int id = banners.Count + 1;
		banners[id] = true;
		return id;
	}

	public static void ShowBanner(int id)
	{
		if (banners.ContainsKey(id))
		{
			banners[id] = true;
		}
	}

	public static void HideBanner(int id)
	{
		if (banners.ContainsKey(id))
		{
			banners[id] = false;
		}
	}
}
