/*
 * Checks three behaviours of a freshly booted game. The first starts a simulated online match by
 * reflection and checks that it uses the multiplayer opponent object. The second checks that
 * tournament rows in each season are spaced 28 units apart. The third checks that saving from the
 * save popup stores the checkpoint and starts the match. Each test boots on its own save folder
 * and ends by asserting that no engine exception was recorded.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The slips of issue 11, through the booted game. The cloud one (11.3) is checked in PluginTests' cloud round trip.
public class SlipTests : GameTest
{
	// The match is on the court once MindBeh plays that tournament.
	static bool Playing(MenuLogic menu, Tournament t)
	{
		// Both conditions must hold, so a court showing a match of some other tournament does not
		// count.
		return menu.Court.activeSelf && MonoBehaviourSingleton<MindBeh>.Instance.tournament == t;
	}

	[Fact]
	public void OnlineMatchTakesTheMultiplayerOpponentData()
	{
		MenuLogic menu = TestGame.Boot(folder);
		// the simulated online match that ServerMultiLogic starts when no opponent is found twice
		typeof(ServerMultiLogic).GetMethod("startGhostMatch", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(MonoBehaviourSingleton<ServerMultiLogic>.Instance, null);
		// Gives up after five seconds of frame time, which is 150 steps of 1/30 s.
		Assert.True(TestGame.RunUntil(() => Playing(menu, PersistenceData.Instance.SaveData.TournamentsData.T_Multi), 5f));

		object opponent = typeof(MindBeh).GetField("playerDataOpponent", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(MonoBehaviourSingleton<MindBeh>.Instance);
		// Same checks identity, so the opponent must be the PlayerMulti object itself, not an
		// equal copy.
		Assert.Same(TournamentLogic.Instance.PlayerMulti, opponent);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void RowsOfEverySeasonSit28UnitsApart()
	{
		MenuLogic menu = TestGame.Boot(folder);
		TestGame.Tap(menu.MenuMain, "BtnTournaments");
		TournamentsData data = TournamentLogic.Instance.Data;
		foreach (var season in new[] { data.TourArr, data.TourWeatherArr, data.TourUSAArr })
		{
			for (int i = 0; i < data.TourArr.Count; i++)
			{
				Transform row = menu.MenuTournament.TourAnchor.Find("T_" + season[i].Name);
				// Row i sits at y = 64 - 28i, so the third row (i = 2) is at y = 8.
				Assert.Equal(new Vector3(0f, 64f - 28f * i, 0f), row.localPosition);
			}
			// Moves the menu to the next season before its rows are checked.
			TestGame.Tap(menu.MenuTournament, "BtnRight");
		}
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void WatchedAdInTheSavePopupSavesTheCheckpointAndPlays()
	{
		MenuLogic menu = TestGame.Boot(folder);
		Tournament t = TournamentLogic.Instance.Data.T_Warsaw;
		t.CurrPlayerNum = 2;
		t.Balance = 1;
		PersistenceData.Instance.SaveData.TournamentsData.SaveRemCnt = 11;
		menu.LunchTableWon(t);
		TestGame.Tap(menu.MenuTable, "BtnPlay");
		Assert.True(menu.PopupSave.gameObject.activeSelf);

		TestGame.Tap(menu.PopupSave, "BtnSave");

		// The checkpoint takes the CurrPlayerNum of 2 set above, and SaveRemCnt drops from 11 to
		// 0.
		Assert.Equal(2, t.SavePlayerNum);
		Assert.Equal(0, PersistenceData.Instance.SaveData.TournamentsData.SaveRemCnt);
		Assert.True(TestGame.RunUntil(() => Playing(menu, t), 5f));
		Assert.Null(EngineHost.LastException);
	}
}
