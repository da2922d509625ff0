// Stand-in for iOS Native's Game Center and iCloud types (GK_*, GameCenterManager, GameCenter_RTM, ISN_LocalNotification,
// iCloudData) and the plugin's SA_FriendUI widget: the game only names them on Android, where Game Center is absent.
using UnityEngine;

public enum GK_MatchType { PEER_TO_PEER = 1 }

public enum GK_PlayerConnectionState { STATE_CONNECTED = 1, STATE_DISCONNECTED = 2 }

public class GK_Player
{
	public Texture2D SmallPhoto { get; private set; }
	public string Alias { get; private set; }
	public string Id { get; private set; }
}

public class GK_Invite
{
}

public class GK_RTM_Match
{
	public int ExpectedPlayerCount { get; private set; }
}

public class GK_RTM_MatchStartedResult : SA.Common.Models.Result
{
	internal GK_RTM_MatchStartedResult(bool succeeded) : base(succeeded) { }
}

public class GK_UserPhotoLoadResult : SA.Common.Models.Result
{
	internal GK_UserPhotoLoadResult(bool succeeded) : base(succeeded) { }

	public Texture2D Photo { get; private set; }
}

public class GameCenterManager : MonoBehaviour
{
	// No Game Center player is known on this device.
	public static GK_Player GetPlayerById(string playerID) { return null; }
}

public class GameCenter_RTM : SA.Common.Pattern.Singleton<GameCenter_RTM>
{
	public GK_RTM_Match CurrentMatch { get { return null; } }

	public void FindMatchWithNativeUI(int minPlayers, int maxPlayers, string msg, string[] playersToInvite)
	{
		Debug.Log("GameCenter_RTM: Game Center is not available on this device");
	}

	public void StartMatchWithInvite(GK_Invite invite, bool useNativeUI)
	{
		Debug.Log("GameCenter_RTM: Game Center is not available on this device");
	}
}

public class ISN_LocalNotification
{
}

public class iCloudData
{
}

public class SA_FriendUI : MonoBehaviour
{
	private string friendId;

	public void SetFriendId(string pId)
	{
		friendId = pId;
	}
}
