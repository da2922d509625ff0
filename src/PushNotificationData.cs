/*
 * Holds the scheduled push notifications, each with a numeric ID, a fire time and a string ID,
 * marked serializable so it can be stored with the save data.
 */
using System;
using System.Collections.Generic;

[Serializable()]
public class PushNotificationData
{
    public List<PushNotificationEntry> RegisteredPushes = new List<PushNotificationEntry>();

    [Serializable()]
    public class PushNotificationEntry
    {
        public int PushID;
        public DateTime FireTime;
        public string ID;

        public override string ToString()
        {
            return "OnNotificationIdLoaded [PushNotificationData] " + PushID + " : " + FireTime + " : " + ID;
        }
    }
}
