// Stand-in for Android Native's Google Play sign-in (GooglePlayConnection) and GooglePlayUtils: one local player whose
// id and name are settings signs in and out on this machine; the advertising id comes from the device stand-in.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED = 1, STATE_CONNECTED = 3 }

public enum GP_ConnectionResultCode { SUCCESS = 0 }

public class GooglePlayResult
{
	internal GooglePlayResult(bool succeeded, string message)
	{
		IsSucceeded = succeeded;
		Message = message;
	}

	public bool IsSucceeded { get; private set; }
	public string Message { get; private set; }
}

public class GooglePlayConnectionResult
{
	internal GooglePlayConnectionResult(GP_ConnectionResultCode code) { this.code = code; }

	public GP_ConnectionResultCode code { get; private set; }
	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	// Settings: the local player that Connect signs in (env UNITY_STANDIN_PLAYER_ID / UNITY_STANDIN_PLAYER_NAME feed the defaults).
	public static string PlayerId { get; set; }
	public static string PlayerName { get; set; }

	private static GPConnectionState state;
	private static bool connecting;
	internal static GooglePlayerTemplate Player;

	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GPConnectionState> ActionConnectionStateChanged;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	static GooglePlayConnection()
	{
		Clear();
		EngineHost.Resetting += Clear;
	}

	private static void Clear()
	{
		StandInDispatcher.ClearEvents(typeof(GooglePlayConnection));
		PlayerId = StandInDispatcher.Setting("UNITY_STANDIN_PLAYER_ID", "local-player-1");
		PlayerName = StandInDispatcher.Setting("UNITY_STANDIN_PLAYER_NAME", "Local Player");
		state = GPConnectionState.STATE_DISCONNECTED;
		connecting = false;
		Player = null;
	}

	public static GPConnectionState State { get { return state; } }

	public bool IsConnected { get { return state == GPConnectionState.STATE_CONNECTED; } }

	public static bool CheckState() { return state == GPConnectionState.STATE_CONNECTED; }

	public void Connect()
	{
		if (connecting || state == GPConnectionState.STATE_CONNECTED) {
			return;
		}
		connecting = true;
		// Sign-in here always succeeds on a later dispatch and records the player in the local
		// store. The plugin's Connect goes to Google Play services, where sign-in can fail or be
		// cancelled.
		StandInDispatcher.Post(() => {
			if (!connecting) {
				return;
			}
			connecting = false;
			Player = new GooglePlayerTemplate(PlayerId, PlayerName);
			StandInStore store = StandInStore.Load();
			store.Players[PlayerId] = PlayerName;
			store.Save();
			state = GPConnectionState.STATE_CONNECTED;
			Debug.Log("GooglePlayConnection: signed in as " + PlayerName + " (" + PlayerId + ")");
			if (ActionConnectionStateChanged != null) ActionConnectionStateChanged(state);
			if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult(GP_ConnectionResultCode.SUCCESS));
			if (ActionPlayerConnected != null) ActionPlayerConnected();
		});
	}

	public void Disconnect()
	{
		connecting = false;
		if (state != GPConnectionState.STATE_CONNECTED) {
			return;
		}
		state = GPConnectionState.STATE_DISCONNECTED;
		Player = null;
		Debug.Log("GooglePlayConnection: signed out");
		StandInDispatcher.Post(() => {
			if (ActionConnectionStateChanged != null) ActionConnectionStateChanged(GPConnectionState.STATE_DISCONNECTED);
			if (ActionPlayerDisconnected != null) ActionPlayerDisconnected();
		});
	}
}

public class GP_AdvertisingIdLoadResult : GooglePlayResult
{
	internal GP_AdvertisingIdLoadResult(string id) : base(true, "STATUS_OK") { this.id = id; }

	public string id { get; private set; }
}

public class GooglePlayUtils : SA.Common.Pattern.Singleton<GooglePlayUtils>
{
	public static event Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded;

	static GooglePlayUtils()
	{
		EngineHost.Resetting += () => StandInDispatcher.ClearEvents(typeof(GooglePlayUtils));
	}

	// The advertising id is a UUID derived from the device's unique identifier.
	public void GetAdvertisingId()
	{
		// This id is fixed for a device and can't be reset, unlike Android's advertising id, which
		// Google Play services issue and the user can reset.
		string id = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(EngineHost.DeviceUniqueIdentifier))).ToString();
		StandInDispatcher.Post(() => ActionAdvertisingIdLoaded, new GP_AdvertisingIdLoadResult(id));
	}
}
