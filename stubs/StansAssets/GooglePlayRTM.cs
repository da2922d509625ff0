// Stand-in for Android Native's Google Play real-time multiplayer (GooglePlayRTM, GooglePlayInvitationManager, GP_RTM_*,
// GP_Invite): rooms, messages and invitations go through the relay on this machine (GP_Relay.cs); what the relay
// answers is raised on the main thread through the same events the native side would use.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the members this stub uses are defined, while the real status codes enum has many more.
/// </summary>
public enum GP_GamesStatusCodes { STATUS_OK = 0 }

public enum GP_RTM_RoomStatus { ACTIVE = 3, UNKNOWN = 5 }

public enum GP_RTM_PackageType { MessageType_RELIABLE = 0 }

public enum GP_InvitationType { TYPE_REAL_TIME = 0 }

public enum AdroidActivityResultCodes { RESULT_CANCELED = 0 }

public class GP_Participant
{
	internal GP_Participant(string id, string displayName)
	{
		this.id = id;
		DisplayName = displayName;
	}

	public string DisplayName { get; private set; }
	public string id { get; private set; }
}

public class GP_RTM_Room
{
	internal GP_RTM_Room()
	{
		status = GP_RTM_RoomStatus.UNKNOWN;
		participants = new List<GP_Participant>();
		creatorId = id = string.Empty;
	}

	public GP_RTM_RoomStatus status { get; internal set; }
	public List<GP_Participant> participants { get; private set; }
	public string creatorId { get; internal set; }
	public string id { get; internal set; }
}

public class GP_RTM_Result
{
	internal GP_RTM_Result() { }
}

public class GP_RTM_ReliableMessageSentResult
{
	internal GP_RTM_ReliableMessageSentResult(byte[] data) { Data = data; }

	/// <summary>
	/// This status is fixed at STATUS_OK in this stub, whatever the relay does with the message,
	/// while the real result carries the status the service reports.
	/// </summary>
	public GP_GamesStatusCodes status { get { return GP_GamesStatusCodes.STATUS_OK; } }
	public byte[] Data { get; private set; }
}

public class GP_RTM_ReliableMessageDeliveredResult
{
	internal GP_RTM_ReliableMessageDeliveredResult(byte[] data) { Data = data; }

	public GP_GamesStatusCodes status { get { return GP_GamesStatusCodes.STATUS_OK; } }
	public byte[] Data { get; private set; }
}

public class GP_RTM_Network_Package
{
	internal GP_RTM_Network_Package(byte[] buffer) { this.buffer = buffer; }

	public byte[] buffer { get; private set; }
}

public class GP_Invite
{
	internal GP_Invite(string id, GP_Participant participant)
	{
		Id = id;
		Participant = participant;
	}

	public GP_InvitationType InvitationType { get { return GP_InvitationType.TYPE_REAL_TIME; } }
	public GP_Participant Participant { get; private set; }
	public string Id { get; private set; }
}

public class AndroidActivityResult
{
	internal AndroidActivityResult(AdroidActivityResultCodes code) { this.code = code; }

	public AdroidActivityResultCodes code { get; private set; }
}

public class AN_InvitationInboxCloseResult
{
	internal AN_InvitationInboxCloseResult(AdroidActivityResultCodes code) { ResultCode = code; }

	public AdroidActivityResultCodes ResultCode { get; private set; }
}

public class GooglePlayRTM : SA.Common.Pattern.Singleton<GooglePlayRTM>
{
	// Setting: the relay's port on 127.0.0.1 (env UNITY_STANDIN_RELAY_PORT feeds the default, 47100).
	public static int RelayPort { get; set; }

	private static GP_RelayClient client;
	private static GP_RTM_Room room;
	// Searching, inviting or in a room: LeaveRoom has something to leave.
	private static bool inRoom;

	public static event Action ActionConnectedToRoom;
	public static event Action ActionDisconnectedFromRoom;
	public static event Action ActionRoomAutomatching;
	public static event Action ActionRoomConnecting;
	public static event Action<AndroidActivityResult> ActionInvitationBoxUIClosed;
	public static event Action<AndroidActivityResult> ActionWatingRoomIntentClosed;
	public static event Action<GP_GamesStatusCodes> ActionJoinedRoom;
	public static event Action<GP_GamesStatusCodes> ActionRoomConnected;
	public static event Action<GP_GamesStatusCodes> ActionRoomCreated;
	public static event Action<GP_RTM_Network_Package> ActionDataRecieved;
	public static event Action<GP_RTM_ReliableMessageDeliveredResult> ActionReliableMessageDelivered;
	public static event Action<GP_RTM_ReliableMessageSentResult> ActionReliableMessageSent;
	public static event Action<GP_RTM_Result> ActionLeftRoom;
	public static event Action<GP_RTM_Room> ActionRoomUpdated;
	public static event Action<string> ActionInvitationRemoved;
	public static event Action<string> ActionP2PConnected;
	public static event Action<string> ActionP2PDisconnected;
	public static event Action<string[]> ActionPeerDeclined;
	public static event Action<string[]> ActionPeerInvitedToRoom;
	public static event Action<string[]> ActionPeerJoined;
	public static event Action<string[]> ActionPeerLeft;
	public static event Action<string[]> ActionPeersConnected;
	public static event Action<string[]> ActionPeersDisconnected;

	static GooglePlayRTM()
	{
		Clear();
		EngineHost.Resetting += Clear;
	}

	private static void Clear()
	{
		StandInDispatcher.ClearEvents(typeof(GooglePlayRTM));
		if (client != null) client.Close();
		client = null;
		room = new GP_RTM_Room();
		inRoom = false;
		int port;
		RelayPort = int.TryParse(StandInDispatcher.Setting("UNITY_STANDIN_RELAY_PORT", string.Empty), out port) ? port : 47100;
	}

	public GP_RTM_Room currentRoom { get { return room; } }

	// The signed-in player's connection to the relay, opened on first use (null when signed out or unreachable).
	internal static GP_RelayClient Client {
		get {
			if (client == null && GooglePlayConnection.CheckState()) {
				try {
					client = new GP_RelayClient(GooglePlayConnection.Player.playerId, GooglePlayConnection.Player.name, RelayPort);
					StandInDispatcher.Ensure();
				} catch (Exception e) {
					Debug.LogWarning("GooglePlayRTM: the relay on port " + RelayPort + " is not reachable: " + e.Message);
				}
			}
			return client;
		}
	}

	/// <summary>
	/// minPlayers and maxPlayers are ignored here: the relay is asked for a match with no player
	/// counts, while the real plugin passes them to Google Play's auto-matching.
	/// </summary>
	public void FindMatch(int minPlayers, int maxPlayers)
	{
		if (Client == null) {
			Debug.Log("GooglePlayRTM: not signed in, no match search");
			return;
		}
		inRoom = true;
		client.FindMatch();
	}

	/// <summary>
	/// sendType is ignored here and every message goes through the relay the same way, while the
	/// real plugin uses it to choose between reliable and unreliable delivery.
	/// </summary>
	public void SendDataToAll(byte[] data, GP_RTM_PackageType sendType)
	{
		if (client == null || room.participants.Count == 0) {
			return;
		}
		client.SendData(data);
		StandInDispatcher.Post(() => ActionReliableMessageSent, new GP_RTM_ReliableMessageSentResult(data));
	}

	public void LeaveRoom()
	{
		if (client == null || !inRoom) {
			return;
		}
		client.Leave();
		inRoom = false;
		room = new GP_RTM_Room();
		StandInDispatcher.Post(() => ActionLeftRoom, new GP_RTM_Result());
	}

	public void AcceptInvitation(string invitationId)
	{
		if (Client != null && GooglePlayInvitationManager.Answer(invitationId)) {
			inRoom = true;
			client.Accept(invitationId);
		}
	}

	public void DeclineInvitation(string invitationId)
	{
		if (Client != null && GooglePlayInvitationManager.Answer(invitationId)) {
			client.Decline(invitationId);
		}
	}

	// Raises what the relay sent since the last frame (called from the main thread's Update).
	internal static void Poll()
	{
		string[] m;
		while (client != null && (m = client.Next(0)) != null) {
			Handle(m);
		}
	}

	private static void Handle(string[] m)
	{
		GP_GamesStatusCodes ok = GP_GamesStatusCodes.STATUS_OK;
		switch (m[0]) {
		case "WAIT":
			if (inRoom) {
				Raise(ActionRoomCreated, ok);
				if (ActionRoomAutomatching != null) ActionRoomAutomatching();
			}
			break;
		case "ROOM":
			if (!inRoom) {
				break;
			}
			// A room built here holds exactly two participants, the opponent the relay names and
			// the local player, while a real Google Play room can hold more.
			room = new GP_RTM_Room { id = m[1], creatorId = m[2], status = GP_RTM_RoomStatus.ACTIVE };
			// The opponent comes first: the game reads participants[0] as its opponent.
			room.participants.Add(new GP_Participant(m[3], GP_RelayClient.Decode(m[4])));
			room.participants.Add(new GP_Participant(client.PlayerId, client.PlayerName));
			if (m[2] != client.PlayerId) Raise(ActionJoinedRoom, ok);
			Raise(ActionPeersConnected, new[] { m[3] });
			Raise(ActionP2PConnected, m[3]);
			if (ActionConnectedToRoom != null) ActionConnectedToRoom();
			Raise(ActionRoomUpdated, room);
			Raise(ActionRoomConnected, ok);
			break;
		case "DATA":
			Raise(ActionDataRecieved, new GP_RTM_Network_Package(Convert.FromBase64String(m[1])));
			break;
		case "ACK":
			Raise(ActionReliableMessageDelivered, new GP_RTM_ReliableMessageDeliveredResult(Convert.FromBase64String(m[1])));
			break;
		case "DECLINED":
			Raise(ActionPeerDeclined, new[] { m[1] });
			break;
		case "INVITE":
			GooglePlayInvitationManager.Received(new GP_Invite(m[1], new GP_Participant(m[2], GP_RelayClient.Decode(m[3]))));
			break;
		case "REMOVED":
			GooglePlayInvitationManager.Removed(m[1]);
			break;
		case "LEFT":
		case "CLOSED":
			if (m[0] == "CLOSED") {
				Debug.Log("GooglePlayRTM: the relay closed the connection");
				client = null;
			}
			if (room.participants.Count == 0) {
				inRoom = inRoom && client != null;
				break;
			}
			string[] peers = { room.participants[0].id };
			room = new GP_RTM_Room();
			inRoom = false;
			Raise(ActionPeerLeft, peers);
			Raise(ActionPeersDisconnected, peers);
			Raise(ActionP2PDisconnected, peers[0]);
			if (ActionDisconnectedFromRoom != null) ActionDisconnectedFromRoom();
			break;
		}
	}

	private static void Raise<T>(Action<T> handlers, T value)
	{
		if (handlers != null) handlers(value);
	}
}

public class GooglePlayInvitationManager : SA.Common.Pattern.Singleton<GooglePlayInvitationManager>
{
	// Invitations received and not yet answered or withdrawn.
	private static readonly List<GP_Invite> pending = new List<GP_Invite>();

	public static event Action<AN_InvitationInboxCloseResult> ActionInvitationInboxClosed;
	public static event Action<GP_Invite> ActionInvitationAccepted;
	public static event Action<GP_Invite> ActionInvitationReceived;
	public static event Action<string> ActionInvitationRemoved;

	static GooglePlayInvitationManager()
	{
		EngineHost.Resetting += () => {
			StandInDispatcher.ClearEvents(typeof(GooglePlayInvitationManager));
			pending.Clear();
		};
	}

	// Connects the signed-in player to the relay, so invitations reach this process.
	public void RegisterInvitationListener()
	{
		if (GooglePlayRTM.Client == null) {
			Debug.Log("GooglePlayInvitationManager: not signed in, no invitations");
		}
	}

	internal static void Received(GP_Invite invite)
	{
		pending.Add(invite);
		if (ActionInvitationReceived != null) ActionInvitationReceived(invite);
	}

	internal static void Removed(string invitationId)
	{
		if (pending.RemoveAll(i => i.Id == invitationId) > 0 && ActionInvitationRemoved != null) {
			ActionInvitationRemoved(invitationId);
		}
	}

	// Takes an invitation out of the pending ones; false when it is unknown or already answered.
	internal static bool Answer(string invitationId)
	{
		return pending.RemoveAll(i => i.Id == invitationId) > 0;
	}
}
