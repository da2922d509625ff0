using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// Jobs of the mobile plugin stand-ins (stubs/StansAssets) as the player reaches them in the game's scenes: the cloud
// save, the leaderboard, the multiplayer relay and its invitations, the reminders.
public class PluginTests : GameTest
{
	// A start with the terms accepted and a stand-in setting that EngineHost.Reset reads from the environment.
	MenuLogic BootWith(string variable, string value)
	{
		Environment.SetEnvironmentVariable(variable, value);
		try
		{
			return TestGame.Boot(folder, acceptTerms: true);
		}
		finally
		{
			Environment.SetEnvironmentVariable(variable, null);
		}
	}

	// This device signed in on a relay of its own port; the other device is a relay client driven by the test.
	MenuLogic BootOnRelay(out GP_RelayClient other)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		MenuLogic menu = BootWith("UNITY_STANDIN_RELAY_PORT", port.ToString());
		Assert.True(TestGame.RunUntil(GooglePlayConnection.CheckState, 2f), "not signed in");
		other = new GP_RelayClient("opponent-1", "Opponent", port);
		return menu;
	}

	// TestGame.RunUntil with 10 ms of real time per frame: the relay answers from its own threads.
	static bool RunUntilRelayed(Func<bool> done, float seconds)
	{
		return TestGame.RunUntil(() => { Thread.Sleep(10); return done(); }, seconds);
	}

	static string[] NextFromRelay(GP_RelayClient client, string kind)
	{
		for (string[] m = client.Next(5000); m != null; m = client.Next(5000))
		{
			if (m[0] == kind) return m;
		}
		throw new Exception("no " + kind + " from the relay");
	}

	static string[] Setup(GP_RelayClient other)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(NextFromRelay(other, "DATA")[1])).Split(';');
	}

	static ServerMultiLogic Multi { get { return MonoBehaviourSingleton<ServerMultiLogic>.Instance; } }

	[Fact]
	public void ProgressWrittenToTheCloudIsMergedBackOnANewDevice()
	{
		MenuLogic menu = TestGame.Boot(folder, acceptTerms: true);
		// earlier progress, with the C_UPSIGHT section (issue 11.3): play counts, season questions and look
		SaveData s = PersistenceData.Instance.SaveData;
		s.UnlockCharacter(30);
		s.PlayMRanked = 3; s.PlayMTournament = 4; s.QuestionS2 = s.QuestionS3 = true;
		s.SkinIndex = 30; s.ShirtIndex = 31; s.ShortsIndex = 32;
		Assert.True(TestGame.RunUntil(GooglePlayConnection.CheckState, 2f), "not signed in");
		// the player's No to the rating popup of the start is saved and written to the cloud
		TestGame.Tap(menu.PopupRateUs, "BtnNo");

		// a new device: no local save, the same Google account
		File.Delete(Path.Combine(folder, "PlayerPrefs.json"));
		TestGame.Boot(folder, acceptTerms: true);
		s = PersistenceData.Instance.SaveData;
		Assert.NotEqual(1, s.SkinTab[30]);
		Assert.True(TestGame.RunUntil(() => s.SkinTab[30] == 1, 2f), "the cloud save was not merged");
		Assert.Equal(new object[] { 3, 4, -1, true, true, 30, 31, 32 },
			new object[] { s.PlayMRanked, s.PlayMTournament, s.RateUs, s.QuestionS2, s.QuestionS3, s.SkinIndex, s.ShirtIndex, s.ShortsIndex });
		Assert.Null(EngineHost.LastException);

		// the merge was saved: the next start has it with the cloud gone
		File.Delete(Path.Combine(folder, "MobilePluginsStandIn.json"));
		TestGame.Boot(folder);
		Assert.Equal(1, PersistenceData.Instance.SaveData.SkinTab[30]);
	}

	[Fact]
	public void EndlessRunScoreIsShownAndRanksAmongTheFriendsScores()
	{
		// a friend signed in on another device and scored 1
		BootWith("UNITY_STANDIN_PLAYER_ID", "friend-1");
		Assert.True(TestGame.RunUntil(GooglePlayConnection.CheckState, 2f), "the friend is not signed in");
		MonoBehaviourSingleton<GCManager>.Instance.SubmitScore(1);

		// this device's player has the friend on Google Play and three won tournaments (the endless mode is open)
		File.Delete(Path.Combine(folder, "PlayerPrefs.json"));
		EngineHost.Reset();
		GooglePlayManager.AddFriend("friend-1", "Friend One");
		MenuLogic menu = TestGame.Boot(folder, acceptTerms: true);
		for (int i = 0; i < 3; i++) TournamentLogic.Instance.Data.TourArr[i].Status = 1;
		TestGame.Tap(menu.MenuMain, "BtnTournaments");
		TestGame.Tap(menu.MenuTournament, "BtnEndless");
		TestGame.Tap(menu.MenuEndless, "BtnPlay");
		Assert.True(TestGame.RunUntil(TestGame.IsPlaying, 5f), "the run did not start");
		Assert.Equal(3, TestGame.PlayRally(3, 60f));
		Assert.True(TestGame.RunUntil(() => menu.MenuEndless.IsActive, 20f), "the run did not end");
		GCManager gc = MonoBehaviourSingleton<GCManager>.Instance;
		Assert.Equal(new[] { "friend-1" }, gc.FriendScore.ConvertAll(p => p.playerId));
		Transform row = menu.MenuEndless.Grid.transform.Find("PlayerRow");
		Assert.Equal("Local Player", row.Find("TxtName").GetComponent<UILabel>().text);
		Assert.Equal(PersistenceData.Instance.SaveData.EndlessScore.ToString(), row.Find("TxtScore").GetComponent<UILabel>().text);

		// back from the background (which signs out), the game signs in again and loads the scores anew
		EngineHost.ApplicationPause(true);
		EngineHost.ApplicationPause(false);
		TestGame.Tap(menu.MenuEndless, "BtnGC");
		Assert.True(TestGame.RunUntil(() => gc.FriendScore.Count == 2, 3f), "the leaderboard was not loaded again");
		Assert.Equal(new[] { "Local Player", "Friend One" }, gc.FriendScore.ConvertAll(p => p.name));
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void PlayOnTheMultiplayerScreenPairsWithTheOtherPlayerAndTheirMessagesStartTheMatch()
	{
		GP_RelayClient other;
		MenuLogic menu = BootOnRelay(out other);
		// the other player searches first, so it creates the room and this side sets the match up
		other.FindMatch();
		NextFromRelay(other, "WAIT");
		TestGame.Tap(menu.MenuMain, "BtnMultiplayer");
		TestGame.Tap(menu.MenuTableMultiplayer, "BtnPlay");
		Assert.True(RunUntilRelayed(() => Multi.State == ServerMultiLogic.M_STATE.M_PREPARE_MATCH, 3f), "not paired");
		Assert.Equal("opponent-1", GooglePlayRTM.Instance.currentRoom.creatorId);
		Assert.Equal("Opponent", Multi.OpponentInfo.Name);
		string[] setup = Setup(other);
		// not invited, and this player's signed-in name
		Assert.Equal(new[] { "P", "0", "Local Player" }, new[] { setup[0], setup[7], setup[9] });
		Assert.Equal("6", setup[4]);

		// the other side answers with its look, name and flag: the match begins
		other.SendData(Encoding.UTF8.GetBytes("C;41;42;43;0;Opponent;5;41"));
		Assert.True(RunUntilRelayed(TestGame.IsPlaying, 5f), "the match did not start");
		Assert.Equal(new object[] { 41, 42, 43, 5, ServerMultiLogic.MATCH_TYPE.MM_NORMAL },
			new object[] { Multi.OpponentSkin, Multi.OpponentShirt, Multi.OpponentShorts, Multi.OpponentInfo.Flag, Multi.MatchInvite });

		// the other player leaves the room: this side wins and goes up the ladder
		other.Leave();
		Assert.True(RunUntilRelayed(() => menu.MenuTableMultiplayer.IsActive, 5f), "the match did not end");
		Assert.Equal(1, PersistenceData.Instance.SaveData.TournamentsData.T_Multi.CurrPlayerNum);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void InvitationAcceptedInTheDialogJoinsTheInvitersRoom()
	{
		GP_RelayClient other;
		BootOnRelay(out other);
		other.Invite();
		NextFromRelay(other, "INVITED");
		Assert.True(RunUntilRelayed(() => AndroidDialog.Current != null, 2f), "no invitation shown");
		Assert.Equal(Localization.Get("MULTIPLAYER_INVITE_LABEL"), AndroidDialog.Current.Title);

		AndroidDialog.Current.Answer(AndroidDialogResult.YES);

		NextFromRelay(other, "ROOM");
		Assert.True(RunUntilRelayed(() => Multi.State == ServerMultiLogic.M_STATE.M_PREPARE_MATCH, 3f), "not in the room");
		// the setup tells the inviter that this is an invited match
		string[] setup = Setup(other);
		Assert.Equal(new[] { "P", "1" }, new[] { setup[0], setup[7] });

		// the inviter leaves before the match begins: nothing is won
		other.Leave();
		Assert.True(RunUntilRelayed(() => GooglePlayRTM.Instance.currentRoom.participants.Count == 0, 3f), "the room was not left");
		Assert.False(TestGame.IsPlaying());
		Assert.Equal(0, PersistenceData.Instance.SaveData.TournamentsData.T_Multi.CurrPlayerNum);
		Assert.Null(EngineHost.LastException);
	}

	// A friendly match counts no cup, though the match before it won one.
	[Fact]
	public void AFriendlyMatchWonAfterACupShowsNoCup()
	{
		GP_RelayClient other;
		MenuLogic menu = BootOnRelay(out other);
		MatchTests.WinTheDubaiCup(menu);
		TestGame.Tap(menu.PopupWon, "BtnPlay");
		TestGame.Tap(menu.PopupCharacter, "BtnPlay");

		other.Invite();
		Assert.True(RunUntilRelayed(() => AndroidDialog.Current != null, 2f), "no invitation shown");
		AndroidDialog.Current.Answer(AndroidDialogResult.YES);
		Assert.True(RunUntilRelayed(() => Multi.State == ServerMultiLogic.M_STATE.M_PREPARE_MATCH, 3f), "not in the room");
		other.SendData(Encoding.UTF8.GetBytes("C;41;42;43;0;Opponent;5;41"));
		Assert.True(RunUntilRelayed(TestGame.IsPlaying, 5f), "the match did not start");
		other.Leave();

		Assert.True(RunUntilRelayed(() => menu.MenuTableMultiplayer.IsActive, 5f), "the match did not end");
		Assert.False(menu.PopupWon.gameObject.activeSelf);
		Assert.Equal(0, PersistenceData.Instance.SaveData.WinMultiTour);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void InvitationDeclinedInTheDialogIsToldToTheInviter()
	{
		GP_RelayClient other;
		BootOnRelay(out other);
		other.Invite();
		Assert.True(RunUntilRelayed(() => AndroidDialog.Current != null, 2f), "no invitation shown");

		AndroidDialog.Current.Answer(AndroidDialogResult.NO);

		Assert.Equal("local-player-1", NextFromRelay(other, "DECLINED")[1]);
	}

	[Fact]
	public void TheChallengeScreenSchedulesRemindersAndLeavingTheAppReplacesThem()
	{
		MenuLogic menu = TestGame.Boot(folder, acceptTerms: true);
		TestGame.Tap(menu.MenuMain, "BtnChallenge");
		Assert.Equal(new[] { "PUSH_DAYS_3", "PUSH_DAYS_5", "PUSH_DAYS_7", "PUSH_CHALLENGE_NEW" }, UM_NotificationController.Scheduled.ConvertAll(n => n.Message));

		EngineHost.ApplicationPause(true);

		// the 3, 5 and 7 day reminders are scheduled anew in place of the old ones
		Assert.Equal(new[] { "PUSH_CHALLENGE_NEW", "PUSH_DAYS_3", "PUSH_DAYS_5", "PUSH_DAYS_7" }, UM_NotificationController.Scheduled.ConvertAll(n => n.Message));
		Assert.Equal(PersistenceData.Instance.SaveData.PushData.RegisteredPushes.ConvertAll(p => p.PushID), UM_NotificationController.Scheduled.ConvertAll(n => n.Id));
		Assert.True(UM_NotificationController.Scheduled[3].FireTime > DateTime.Now.AddDays(6.9));
	}
}
