/*
 * Schedules local notifications through a notification controller and records each one in saved
 * push data as a tag plus the platform id. Every scheduling method cancels entries with the same
 * tag first, so each tag holds only its latest batch. Init drops saved entries with unknown tags
 * and, if terms were accepted, asks which notification launched the app; OnNotificationIdLoaded
 * then opens the challenge menu for challenge notifications. Going to background schedules the day
 * reminders, and resuming requests the launch id again.
 */
using SA.Common.Pattern;
using UnityEngine;

public class LocalPushNotify : MonoBehaviourSingleton<LocalPushNotify>
{
    /// <summary>
    /// Title used for every notification scheduled by this class.
    /// </summary>
    private string title = "OneTap Tennis";
    
    /// <summary>
    /// Tags are stored in each entry's ID; they group entries so a whole kind can be cancelled or
    /// matched on launch.
    /// </summary>
    private string tagDay = "D";
    private string tagChallengeBall = "CB";
    private string tagChallengeTour = "CT";
    private string tagFacebookWin = "FW";
    private string tagFacebookOpen = "FO";


    public void Init()
    {
        // Cancels and removes saved entries whose tag is not one of the five defined above.
        this.cancelAllNotificationByNoTag();

        if(PersistenceData.Instance.SaveData.Terms)
        {
            // The launch id arrives through the OnNotificationIdLoaded event, so the handler is
            // subscribed before the request is made.
            SA.Common.Pattern.Singleton<AndroidNotificationManager >.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
            SA.Common.Pattern.Singleton<AndroidNotificationManager >.Instance.LocadAppLaunchNotificationId();
        }
    }

    private void OnNotificationIdLoaded(int notificationid){
        Debug.Log ("OnNotificationIdLoaded");
        // Ids of -1 or below are ignored.
        if (notificationid > -1) {
            
            Debug.Log ("OnNotificationIdLoaded notificationid > -1  :"+PersistenceData.Instance.SaveData.PushData.RegisteredPushes.Count);
            for (int i = 0; i < PersistenceData.Instance.SaveData.PushData.RegisteredPushes.Count; i++) {
                Debug.Log ("item" + i + " :" + PersistenceData.Instance.SaveData.PushData.RegisteredPushes [i].ToString ());
            }
            // Matching is by platform PushID; only challenge ball and tour entries act here and
            // are removed, so day and Facebook entries stay in the list after a launch.
            int index = PersistenceData.Instance.SaveData.PushData.RegisteredPushes.FindIndex(p => p.PushID == notificationid);
            if (index >= 0) {
                string type = PersistenceData.Instance.SaveData.PushData.RegisteredPushes [index].ID;
                Debug.Log ("OnNotificationIdLoaded"+type);
                if (type.Equals (this.tagChallengeBall) || type.Equals (this.tagChallengeTour)) {

                    MonoBehaviourSingleton<MenuLogic>.Instance.SwitchMenu (MenuLogic.MENU_TYPE.M_CHALLENGE);
                    PersistenceData.Instance.SaveData.PushData.RegisteredPushes.RemoveAt (index);
                    PersistenceData.Instance.Save ();
                }
                
            }
        }
    }
   

    private void ScheduleAndroid(string title, string message, int seconds, string tag)
    {
        //创建推送模型
        PushNotificationData.PushNotificationEntry entry = new PushNotificationData.PushNotificationEntry();
        // FireTime records the local time the notification fires, e.g. now plus 259200 seconds for
        // the 3-day reminder.
        entry.FireTime = System.DateTime.Now.AddSeconds(seconds);
        entry.ID = tag;

        // The returned id is kept so the entry can later be cancelled by tag.
        entry.PushID = SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(title, message, seconds);
        // Each scheduling call saves, so one SchedulDays writes the save data several times.
        PersistenceData.Instance.SaveData.PushData.RegisteredPushes.Add(entry);
        PersistenceData.Instance.Save();
    }
        private void cancelNotificationByTagAndroid(string tag)
        {
        // Walks backward so RemoveAt does not shift entries not yet visited.
        for (int i = PersistenceData.Instance.SaveData.PushData.RegisteredPushes.Count -1; i >=0;i--)
            {
            if (PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].ID.Equals(tag))
            {
                SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.CancelLocalNotification(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].PushID);
                
                PersistenceData.Instance.SaveData.PushData.RegisteredPushes.RemoveAt(i);
            }
        }
        PersistenceData.Instance.Save();
    }


    private void HandleOnLocalNotificationReceived(ISN_LocalNotification notification)
    {

    }


    public void SchedulDays()
    {
        // Each scheduling method returns early unless both the challenge-notify setting and terms
        // acceptance are on.
        if(PersistenceData.Instance.SaveData.NotifyFBChallenge == false){
            return;
        }
        
        if(PersistenceData.Instance.SaveData.Terms == false){
            return;
        }
        this.cancelNotificationByTagAndroid(tagDay);
        //3天 5天 7
        this.ScheduleAndroid(this.title, Localization.Get("PUSH_DAYS_3"), 259200, tagDay);
        this.ScheduleAndroid(this.title, Localization.Get("PUSH_DAYS_5"), 432000, tagDay);
        this.ScheduleAndroid(this.title, Localization.Get("PUSH_DAYS_7"), 604800, tagDay);
        PersistenceData.Instance.Save();
        int dayPushCount = 0;
        for (int i = 0; i < PersistenceData.Instance.SaveData.PushData.RegisteredPushes.Count; i++)
        {
            if(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].ID.Equals(this.tagDay))
            {
                dayPushCount++;
            }
        }
    }

    public void SchedulChallengeTour(int toNextTour)
    {
        if(PersistenceData.Instance.SaveData.NotifyFBChallenge == false){
            return;
        }
        if(PersistenceData.Instance.SaveData.Terms == false){
            return;
        }
        this.cancelNotificationByTagAndroid(tagChallengeTour);
        this.ScheduleAndroid(this.title, Localization.Get("PUSH_CHALLENGE_NEW"), toNextTour, this.tagChallengeTour);
    }
    public void CancelAllChallengeTour(){
        this.cancelNotificationByTagAndroid(this.tagChallengeTour);
    }

    public void SchedulChallengeBall(float toNextBall)
    {
        if(PersistenceData.Instance.SaveData.NotifyFBChallenge == false){
            return;
        }
        if(PersistenceData.Instance.SaveData.Terms == false){
            return;
        }
        Debug.Log("** SchedulChallengeBall time: " + toNextBall);
        this.cancelNotificationByTagAndroid(tagChallengeBall);
        // The float delay is truncated to whole seconds, so 59.9 schedules at 59.
        this.ScheduleAndroid(this.title, Localization.Get("PUSH_CHALLENGE_BALL"), (int)toNextBall, this.tagChallengeBall);
    }
    public void CancelAllChallengeBall()
    {
        this.cancelNotificationByTagAndroid(this.tagChallengeBall);
    }

    public void SchedulChallengeFBWin(double time)
    {
        if(PersistenceData.Instance.SaveData.NotifyFBChallenge == false){
            return;
        }
        if(PersistenceData.Instance.SaveData.Terms == false){
            return;
        }
        this.cancelNotificationByTagAndroid(tagFacebookWin);
        // The double delay is truncated to whole seconds in the same way.
        this.ScheduleAndroid(this.title, Localization.Get("PUSH_FB_WIN"), (int)time, this.tagFacebookWin );
    }

    public void CancelFBWin()
    {
        this.cancelNotificationByTagAndroid(this.tagFacebookWin);
    }

    public void SchedulChallengeFBOpen(double time)
    {
        if(PersistenceData.Instance.SaveData.NotifyFBChallenge == false){
            return;
        }
        if(PersistenceData.Instance.SaveData.Terms == false){
            return;
        }
        this.cancelNotificationByTagAndroid(this.tagFacebookOpen);
        this.ScheduleAndroid(this.title, Localization.Get("PUSH_FB_NEW"), (int)time, this.tagFacebookOpen);
    }

    public void CancelFBOpen()
    {
        this.cancelNotificationByTagAndroid(this.tagFacebookOpen);
    }

    private void cancelAllNotificationByNoTag()
    { 
        // Backward walk with removal as in the tag cancel, but here the five known tags are the
        // ones kept.
        for (int i = PersistenceData.Instance.SaveData.PushData.RegisteredPushes.Count - 1; i >= 0; i--)
        { 
            if (!(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].ID.Equals(this.tagDay))
                && !(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].ID.Equals(this.tagChallengeBall))
                && !(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].ID.Equals(this.tagFacebookWin))
                && !(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].ID.Equals(this.tagChallengeTour))
                && !(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].ID.Equals(this.tagFacebookOpen)))
            { 
                SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.CancelLocalNotification(PersistenceData.Instance.SaveData.PushData.RegisteredPushes[i].PushID);
                PersistenceData.Instance.SaveData.PushData.RegisteredPushes.RemoveAt(i);
            } 
        }
        PersistenceData.Instance.Save();
    }
    void printAll(){
    }

    void OnApplicationPause(bool pause)
    {
        // On pause the day reminders are rescheduled unless the character menu is open.
        if (pause)
        {
            if (MonoBehaviourSingleton<MenuLogic>.Instance.GetCurrMenu() != MenuLogic.MENU_TYPE.M_CHARACTER)
            {
                this.SchedulDays();
            }
        }

        if(!pause)
        {

            // On resume the launch id is requested again; the result reaches
            // OnNotificationIdLoaded through the subscription made in Init.
            SA.Common.Pattern.Singleton<AndroidNotificationManager >.Instance.LocadAppLaunchNotificationId();
        }
    }

}
