// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; a shown placement reports Finished once initialised.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed = 0,
		Finished = 2
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static Advertisement()
		{
			EngineHost.Resetting += () => { isInitialized = false; debugMode = false; };
		}

		public static bool debugMode { get; set; }

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			Debug.Log("UnityAds stand-in: Initialize " + gameId);
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			// The callback runs inside Show with Finished once initialised, where Unity Ads calls
			// back only after the ad closes.
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("UnityAds stand-in: Show " + placementId + " -> " + result);
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(result);
			}
		}
	}
}
