using UnityEngine;
using System;

using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    private bool TEST_MODE;
    private static string rewardZone = "rewardedVideo";
    private static string defaultZone = "video";

    public System.Action<bool> OnAdWatched;

    private bool init;

    #region ID
    private string ID = "YOUR_UNITY_ADS_GAME_ID";
    #endregion
    
    void Awake()
    {
        Advertisement.debugMode = false;
        if (Advertisement.isSupported && iOSBasicPlugin.IsInternet())
        {
            init = true;
            Advertisement.Initialize (ID, TEST_MODE);        
        }
    }
    
    public void Show(bool isReward = true, string flurryDescripion = "")
    {  
#if UNITY_IOS || UNITY_ANDROID
        string zone = defaultZone;
        if (isReward)
            zone = rewardZone;
        
        Advertisement.Show (zone, new ShowOptions () {
            resultCallback = result => {
                if (OnAdWatched != null)
                    OnAdWatched (result == ShowResult.Finished);  //Show Complete
            }
        });
#endif        
    }
    
    public bool IsReady()
    {
        if(!init)
        {
            if (iOSBasicPlugin.IsInternet())
            {
                init = true;
                Advertisement.Initialize (ID, TEST_MODE);
            }
        }
        else
        {
            return Advertisement.IsReady() && Advertisement.isSupported && Advertisement.isInitialized;    
        }
        return false;
    }
}
