using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// Jobs that run through the mobile plugin stand-ins (stubs/StansAssets), driven through the game's own code.
public class PluginTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid());
	readonly string oldFolder = EngineHost.PersistentDataFolder;

	public PluginTests()
	{
		EngineHost.PersistentDataFolder = folder;
		EngineHost.Reset();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		EngineHost.PersistentDataFolder = oldFolder;
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}

	// A start of the game's persistence with the terms accepted.
	static PersistenceData StartGame()
	{
		PersistenceData data = new GameObject("PersistenceData").AddComponent<PersistenceData>();
		data.SaveData.Terms = true;
		data.Save();
		return data;
	}

	// Frames until the condition holds (the relay answers from other threads).
	static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 100 && !condition(); i++) {
			EngineHost.Frame(0.02f);
			Thread.Sleep(10);
		}
		Assert.True(condition());
	}

	static string[] NextFromRelay(GP_RelayClient client, string kind)
	{
		for (string[] m = client.Next(5000); m != null; m = client.Next(5000)) {
			if (m[0] == kind) return m;
		}
		throw new Exception("no " + kind + " from the relay");
	}

	// The main menu parts Cloud refreshes after a merge.
	static void BuildMainMenu()
	{
		GameObject root = new GameObject("MenuLogic");
		root.SetActive(false);
		MenuLogic logic = root.AddComponent<MenuLogic>();
		logic.enabled = false;
		logic.MenuMain = root.AddComponent<MenuMain>();
		logic.MenuMain.enabled = false;
		logic.MenuChallenge = root.AddComponent<MenuChallenge>();
		logic.MenuChallenge.enabled = false;
		logic.MenuChallenge.ActiveChallengeParent = new GameObject("Active");
		logic.MenuChallenge.DeactiveChallengeParent = new GameObject("Deactive");
		logic.MenuChallenge.ChallenegNotify = new GameObject("Notify");
		PlayerPreview preview = root.AddComponent<PlayerPreview>();
		preview.SprHead = new System.Collections.Generic.List<UI2DSprite>();
		preview.SprTShirt = new System.Collections.Generic.List<UI2DSprite>();
		preview.SprShort = new System.Collections.Generic.List<UI2DSprite>();
		TournamentLogic tournaments = root.AddComponent<TournamentLogic>();
		tournaments.PlayerEndless = ScriptableObject.CreateInstance<PlayerData>();
		tournaments.PlayerMulti = ScriptableObject.CreateInstance<PlayerData>();
		tournaments.Data = PersistenceData.Instance.SaveData.TournamentsData;
		root.SetActive(true);
	}

	static ServerMultiLogic BuildMultiplayer()
	{
		GameObject go = new GameObject("ServerMultiLogic");
		go.SetActive(false);
		ServerMultiLogic multi = go.AddComponent<ServerMultiLogic>();
		multi.ScrWaitSearching = new GameObject("Searching");
		multi.ScrWaitInvitation = new GameObject("Invitation");
		multi.CancelButton = new GameObject("Cancel").AddComponent<PadButton>();
		go.SetActive(true);
		return multi;
	}

	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	[Fact]
	public void CloudSaveWrittenOnOneStartMergesBackOnAFreshStart()
	{
		PersistenceData data = StartGame();
		data.SaveData.UnlockCharacter(30);
		// the C_UPSIGHT section (issue 11.3): play counts, rating answer, look and season questions
		SaveData s = data.SaveData;
		s.PlayMRanked = 3; s.PlayMTournament = 4; s.RateUs = -1; s.QuestionS2 = s.QuestionS3 = true;
		s.SkinIndex = 30; s.ShirtIndex = 31; s.ShortsIndex = 32;
		data.Save();
		MonoBehaviourSingleton<GCManager>.Instance.StartGC();
		Until(() => GooglePlayConnection.CheckState());
		MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_CHARACTER);
		EngineHost.Frame(0.02f);

		// A fresh start on a new device: the local save is gone, the Google account is the same.
		EngineHost.Reset();
		File.Delete(Path.Combine(folder, "PlayerPrefs.json"));
		data = StartGame();
		Assert.NotEqual(1, data.SaveData.SkinTab[30]);
		BuildMainMenu();
		MonoBehaviourSingleton<GCManager>.Instance.StartGC();
		Until(() => PersistenceData.Instance.SaveData.SkinTab[30] == 1);
		Assert.Null(EngineHost.LastException);
		s = PersistenceData.Instance.SaveData;
		Assert.Equal(new object[] { 3, 4, -1, true, true, 30, 31, 32 },
			new object[] { s.PlayMRanked, s.PlayMTournament, s.RateUs, s.QuestionS2, s.QuestionS3, s.SkinIndex, s.ShirtIndex, s.ShortsIndex });

		// The merged progress was saved.
		EngineHost.Reset();
		Assert.Equal(1, new GameObject("PersistenceData").AddComponent<PersistenceData>().SaveData.SkinTab[30]);
	}

	[Fact]
	public void EndlessScoreSubmittedThroughGCManagerComesBackInTheLeaderboard()
	{
		// A friend of the player played on this machine before and scored 100.
		GooglePlayConnection.PlayerId = "friend-1";
		GooglePlayConnection.PlayerName = "Friend One";
		StartGame();
		MonoBehaviourSingleton<GCManager>.Instance.StartGC();
		Until(() => GooglePlayConnection.CheckState());
		MonoBehaviourSingleton<GCManager>.Instance.SubmitScore(100);

		EngineHost.Reset();
		GooglePlayManager.AddFriend("friend-1", "Friend One");
		StartGame();
		GCManager gc = MonoBehaviourSingleton<GCManager>.Instance;
		gc.StartGC();
		Until(() => gc.FriendScore.Count == 1);
		Assert.Equal("friend-1", gc.FriendScore[0].playerId);

		gc.SubmitScore(120);
		gc.SubmitScore(80);
		// The leaderboard is asked again once a minute has passed since the last load.
		EngineHost.Run(61f, 1f);
		gc.ResetLogic();
		Until(() => gc.FriendScore.Count == 2);
		Assert.Equal("local-player-1", gc.FriendScore[0].playerId);
		Assert.Equal("Local Player", gc.FriendScore[0].name);
		Assert.Equal("Friend One", gc.FriendScore[1].name);
		Assert.Equal("Local Player", GooglePlayManager.Instance.player.name);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void TwoRelayClientsExchangeMessagesThroughServerMultiLogic()
	{
		GooglePlayRTM.RelayPort = FreePort();
		StartGame();
		GooglePlayConnection.Instance.Connect();
		Until(() => GooglePlayConnection.CheckState());
		ServerMultiLogic multi = BuildMultiplayer();
		string received = null;
		GooglePlayRTM.ActionDataRecieved += package => received = Encoding.UTF8.GetString(package.buffer);

		// The other player searches first, so it creates the room and this side sets the match up.
		GP_RelayClient other = new GP_RelayClient("opponent-1", "Opponent", GooglePlayRTM.RelayPort);
		other.FindMatch();
		NextFromRelay(other, "WAIT");
		multi.SearchPlayer();
		Until(() => multi.State == ServerMultiLogic.M_STATE.M_PREPARE_MATCH);
		Assert.Equal("Opponent", GooglePlayRTM.Instance.currentRoom.participants[0].DisplayName);
		Assert.Equal("opponent-1", GooglePlayRTM.Instance.currentRoom.creatorId);

		string setup = Encoding.UTF8.GetString(Convert.FromBase64String(NextFromRelay(other, "DATA")[1]));
		Assert.StartsWith("P;", setup);
		other.SendData(Encoding.UTF8.GetBytes("hello"));
		Until(() => received == "hello");

		multi.Disconnect();
		Assert.Equal("local-player-1", NextFromRelay(other, "LEFT")[1]);
		Assert.Null(EngineHost.LastException);
		other.Close();
	}

	[Fact]
	public void InvitationAnsweredInTheDialogJoinsTheInvitersRoom()
	{
		GooglePlayRTM.RelayPort = FreePort();
		StartGame();
		GooglePlayConnection.Instance.Connect();
		Until(() => GooglePlayConnection.CheckState());
		ServerMultiLogic multi = BuildMultiplayer();

		GP_RelayClient other = new GP_RelayClient("opponent-1", "Opponent", GooglePlayRTM.RelayPort);
		other.Invite();
		NextFromRelay(other, "INVITED");
		Until(() => AndroidDialog.Current != null);
		AndroidDialog.Current.Answer(AndroidDialogResult.YES);
		Assert.Null(AndroidDialog.Current);
		NextFromRelay(other, "ROOM");
		Until(() => multi.State == ServerMultiLogic.M_STATE.M_PREPARE_MATCH);

		// The setup tells the inviter that this is an invited match.
		string[] setup = Encoding.UTF8.GetString(Convert.FromBase64String(NextFromRelay(other, "DATA")[1])).Split(';');
		Assert.Equal("P", setup[0]);
		Assert.Equal("1", setup[7]);
		Assert.Null(EngineHost.LastException);
		other.Close();
	}

	[Fact]
	public void DeclinedInvitationIsToldToTheInviter()
	{
		GooglePlayRTM.RelayPort = FreePort();
		StartGame();
		GooglePlayConnection.Instance.Connect();
		Until(() => GooglePlayConnection.CheckState());
		BuildMultiplayer();

		GP_RelayClient other = new GP_RelayClient("opponent-1", "Opponent", GooglePlayRTM.RelayPort);
		other.Invite();
		Until(() => AndroidDialog.Current != null);
		AndroidDialog.Current.Answer(AndroidDialogResult.NO);
		Assert.Equal("local-player-1", NextFromRelay(other, "DECLINED")[1]);
		other.Close();
	}

	[Fact]
	public void RemindersAreScheduledOnTheDeviceAndReplacedWhenScheduledAgain()
	{
		PersistenceData data = StartGame();
		data.SaveData.NotifyFBChallenge = true;
		LocalPushNotify push = MonoBehaviourSingleton<LocalPushNotify>.Instance;
		push.SchedulDays();
		Assert.Equal(3, UM_NotificationController.Scheduled.Count);
		push.SchedulDays();
		Assert.Equal(3, UM_NotificationController.Scheduled.Count);
		Assert.Equal(data.SaveData.PushData.RegisteredPushes.ConvertAll(p => p.PushID), UM_NotificationController.Scheduled.ConvertAll(n => n.Id));
		Assert.Equal("PUSH_DAYS_3", UM_NotificationController.Scheduled[0].Message);
		Assert.True(UM_NotificationController.Scheduled[2].FireTime > DateTime.Now.AddDays(6.9));
	}
}
