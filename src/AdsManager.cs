/*
 * Sends ad requests to ad networks in the order given by the characters of AdOrder: "U" selects
 * the Unity wrapper and "G" the Google wrapper, and any other character is skipped. Rewards go
 * only through Unity. The type field remembers whether the last request was a reward, so
 * onAdWatched, hooked to unityAds in Start, can run the stored callback once. Interstitials are
 * throttled by the LastForceAds and LastRewardAds timestamps.
 */
using System;
using UnityEngine;

public class AdsManager : ASingleton<AdsManager>
{
    public enum ADS_TYPE : int
    {
        INTERSTITIAL = 0,
        REWARD = 1
    }

    [HideInInspector]
    private string AdOrder = "GUE";

	public UnityAds unityAds;
    public GoogleAds googleAds;

    [HideInInspector]
    private int SecRewardAds = 360;

    [HideInInspector]
    private int SecForceAds = 60;

    private ADS_TYPE type;

	private Action OnAdWatchedCompleted;

	public bool USE_ECC;

	private bool IsReadyDownload;

	private bool downloadAd;

    private string link = string.Empty;

	public Sprite AdSprite;

    public DateTime LastForceAds = new DateTime(2017, 1, 1);

    public DateTime LastRewardAds = new DateTime(2017, 1, 1);

    public int interstitialCount;

    public int rewardCount;

    private float dt;

    // Use this for initialization
    void Start()
    {
        if (unityAds == null)
        {
            unityAds = GetComponent<UnityAds>();
        }
        // Subscribing here means results reach onAdWatched only after Start has run.
        unityAds.OnAdWatched += onAdWatched;
        // Both timestamps start at launch, so no unforced interstitial appears during the first
        // SecRewardAds (360) seconds.
        LastForceAds = DateTime.Now;
        LastRewardAds = DateTime.Now;
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        interstitialCount = 0;
        rewardCount = 0;
    }

    public bool IsRewardReady()
    {
        for (int i = 0; i < AdOrder.Length; i++)
        {
            string network = AdOrder[i].ToString();
            // Only the "U" character can succeed, so this reports whether Unity has an ad ready.
            if (network.Equals("U") && unityAds.IsReady())
            {
                return true;
            }
        }
        return false;
    }

    private void onAdWatched(bool watched)
    {
        if (type == ADS_TYPE.REWARD && watched)
        {
            LastRewardAds = DateTime.Now;
            if (OnAdWatchedCompleted != null)
            {
                OnAdWatchedCompleted();
                // Clearing the callback after calling it keeps a later result from granting the
                // reward a second time.
                OnAdWatchedCompleted = null;
            }
        }
        // Every result puts type back to interstitial, so only the result that follows ShowReward
        // counts as a reward.
        type = ADS_TYPE.INTERSTITIAL;
    }

    public bool ShowReward(Action rewardAction = null)
    {
        OnAdWatchedCompleted = null;
        OnAdWatchedCompleted = rewardAction;

        type = ADS_TYPE.REWARD;
        for (int i = 0; i < AdOrder.Length; i++)
        {
            string network = AdOrder[i].ToString();
            if (network.Equals("U") && unityAds.IsReady())
            {
                // The true argument marks this as the reward show, unlike the false passed for
                // interstitials below.
                unityAds.Show(true, string.Empty);
                return true;
            }
        }
        // Nothing was shown, so a later interstitial result must not count as this reward.
        type = ADS_TYPE.INTERSTITIAL;
        return false;
    }

    public void ShowInterstisial(bool forceShow = false)
    {
        if (!forceShow)
        {
            if (PersistenceData.Instance.SaveData.AreAdsUnlocked())
            {
                return;
            }
            // For example, 45 seconds after the last interstitial, 45 < 60, so the call returns
            // without showing anything.
            if ((DateTime.Now - LastForceAds).TotalSeconds < SecForceAds || (DateTime.Now - LastRewardAds).TotalSeconds < SecRewardAds)
            {
                return;
            }
        }

        // With "GUE", Google is tried first and Unity is the fallback.
        for (int i = 0; i < AdOrder.Length; i++)
        {
            string network = AdOrder[i].ToString();
            if (network.Equals("G") && googleAds.IsReady())
            {
                googleAds.Show();
                // The timestamp is updated only when an ad was actually shown, so a failed attempt
                // does not restart the wait.
                LastForceAds = DateTime.Now;
                return;
            }
            else if (network.Equals("U") && unityAds.IsReady())
            {
                unityAds.Show(false, string.Empty);
                LastForceAds = DateTime.Now;
                return;
            }
        }
    }
}
