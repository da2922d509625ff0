// Stand-in for Android Native's device dialogs and notifications (AndroidDialog, AN_PoupsProxy, AndroidNotificationManager)
// and Ultimate Mobile's UM_NotificationController: the start program or a test answers the dialog; scheduled
// notifications are kept, readable, in the local store file as the device would keep them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES = 0, NO = 1 }

public class AndroidDialog
{
	public event Action<AndroidDialogResult> ActionComplete;

	static AndroidDialog()
	{
		EngineHost.Resetting += () => Current = null;
	}

	// Host side: the dialog on screen (null when none) and what it shows.
	public static AndroidDialog Current { get; internal set; }
	public string Title { get; private set; }
	public string Message { get; private set; }

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Debug.Log("AndroidDialog: " + title + ": " + message + " [" + yes + "/" + no + "]");
		Current = new AndroidDialog { Title = title, Message = message };
		return Current;
	}

	// Host side: the player taps a button; the dialog closes and ActionComplete is raised.
	public void Answer(AndroidDialogResult result)
	{
		if (Current == this) Current = null;
		if (ActionComplete != null) ActionComplete(result);
	}
}

public class AN_PoupsProxy
{
	public static void HideCurrentPopup()
	{
		if (AndroidDialog.Current != null) {
			Debug.Log("AN_PoupsProxy: dialog closed: " + AndroidDialog.Current.Title);
			AndroidDialog.Current = null;
		}
	}
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
	// Setting: the id of the notification the app was started from, -1 for none (env UNITY_STANDIN_LAUNCH_NOTIFICATION feeds the default).
	internal static int LaunchNotificationId { get; set; }

	public event Action<int> OnNotificationIdLoaded;

	static AndroidNotificationManager()
	{
		Clear();
		EngineHost.Resetting += Clear;
	}

	private static void Clear()
	{
		int id;
		LaunchNotificationId = int.TryParse(StandInDispatcher.Setting("UNITY_STANDIN_LAUNCH_NOTIFICATION", string.Empty), out id) ? id : -1;
	}

	public void LocadAppLaunchNotificationId()
	{
		StandInDispatcher.Post(() => OnNotificationIdLoaded, LaunchNotificationId);
	}
}

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
	// Host side: one scheduled local notification.
	public class Notification
	{
		public int Id;
		public string Title, Message;
		public DateTime FireTime;
	}

	// Host side: the notifications scheduled and not yet due.
	public static List<Notification> Scheduled { get { return Pending().Notifications; } }

	public int ScheduleLocalNotification(string title, string msg, int seconds)
	{
		StandInStore store = Pending();
		Notification n = new Notification { Id = ++store.LastNotificationId, Title = title, Message = msg, FireTime = DateTime.Now.AddSeconds(seconds) };
		store.Notifications.Add(n);
		store.Save();
		Debug.Log("UM_NotificationController: notification " + n.Id + " at " + n.FireTime + ": " + msg);
		return n.Id;
	}

	public void CancelLocalNotification(int id)
	{
		StandInStore store = Pending();
		store.Notifications.RemoveAll(n => n.Id == id);
		store.Save();
	}

	// The store without the notifications whose time has come (the device has shown them).
	private static StandInStore Pending()
	{
		StandInStore store = StandInStore.Load();
		store.Notifications.RemoveAll(n => n.FireTime <= DateTime.Now);
		return store;
	}
}
