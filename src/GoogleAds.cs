/*
 * Keeps one persistent GoogleAds object that loads, shows and reloads interstitials through
 * UM_AdManager and tracks readiness in IsLoaded, which IsReady exposes. Start sets the unit ids,
 * registers handlers, initialises and begins the first load. The load handlers remove themselves
 * when they fire, so InitializeActions re-registers them before each reload. Update retries every
 * 20 seconds while nothing is loaded, and closing an ad starts the next load.
 */
using System;
using UnityEngine;

public class GoogleAds : MonoBehaviour
{
    private static GoogleAds _Instance = null;

    public static GoogleAds Instance
    {
        get
        {
            return _Instance;
        }
    }

	public Action<bool> OnAdWatched;

	private bool IsLoaded;

    private int bannerId;

    private string iosInter = string.Empty;
	private string androidInter = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    private float dt;

    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys its own object.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            _Instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {
        GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId = iosInter;
        GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId = androidInter;

        InitializeActions();

        UM_AdManager.Init();

        UM_AdManager.LoadInterstitialAd();
    }

    void GetNewInterstitial()
    {
		// Without internet nothing is requested, and the 20-second poll in Update tries again.
		if (iOSBasicPlugin.IsInternet ()) {
			InitializeActions ();
			UM_AdManager.LoadInterstitialAd ();
		}
    }

    void InitializeActions()
    {
        UM_AdManager.ResetActions();


        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
    }

    void Update()
    {
        dt += Time.deltaTime;
        // The timer goes back to zero rather than carrying over the excess, so retries come at
        // least 20 seconds apart.
        if (dt > 20f)
        {
            dt = 0f;
            if (!IsLoaded)
            {
                GetNewInterstitial();
            }
        }
    }

    public bool IsReady()
    {
        return IsLoaded;
    }

    public void ShowBanner(bool show = true)
    {
        if (show)
        {
            // A bannerId of 0 means no banner exists yet. The first call creates one, and later
            // calls show it again by its id.
            if (bannerId == 0)
            {
                Debug.Log("SHOW BANNER: CREATE");
                bannerId = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
            }
            else
            {
                Debug.Log("SHOW BANNER: TRUE");
                UM_AdManager.ShowBanner(bannerId);
            }
        }
        else
        {
            Debug.Log("SHOW BANNER: FALSE");
            if (bannerId != 0)
            {
                UM_AdManager.HideBanner(bannerId);
            }
        }
    }

    public void Show()
    {
        Debug.Log("ADMOB: Show 1");
        // When nothing is loaded the call does nothing, so callers should check IsReady first.
        if (IsLoaded)
        {
            Debug.Log("ADMOB: Show 2");
            UM_AdManager.ShowInterstitialAd();
        }
    }

    private void HandleOnInterstitialClosed()
    {
        if (OnAdWatched != null)
        {
            OnAdWatched(true);
        }
        // IsLoaded is cleared before the reload, so IsReady returns false until the load event
        // arrives.
        IsLoaded = false;
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
        GetNewInterstitial();
    }

    private void HandleOnInterstitialLoadFail(int errorCode)
    {
        Debug.Log("ADMOB: HandleOnInterstitialLoadFail :" + errorCode);
        // IsLoaded stays false, so the Update poll retries the load.
        IsLoaded = false;
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
    }

    private void HandleOnInterstitialLoaded()
    {
        Debug.Log("ADMOB: HandleOnInterstitialLoaded");
        IsLoaded = true;
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        // The close handler stays registered so that closing the shown ad is still received.
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
    }
}
