using System;
using System.IO;
using UnityEngine;
using Xunit;

// Whole matches (issue 8), started from the menus and played through the frame loop with the player's taps on the court.
public class MatchTests : GameTest
{
	// The first season's tournament at that index from that opponent, started as the player does. Warsaw is
	// started from its second opponent: the first one's match is the tutorial.
	static Tournament StartTournament(MenuLogic menu, int index, int opponent)
	{
		Tournament t = TournamentLogic.Instance.Data.TourArr[index];
		t.CurrPlayerNum = opponent;
		TestGame.Tap(menu.MenuMain, "BtnTournaments");
		TestGame.Tap(menu.MenuTournament, "ScrollView/Center/TourAnchor/T_" + t.Name);
		Assert.True(TestGame.RunUntil(TestGame.IsPlaying, 5f), "the match did not start");
		return t;
	}

	static bool TableOpen(MenuLogic menu)
	{
		return menu.GetCurrMenu() == MenuLogic.MENU_TYPE.M_TABLE && menu.MenuTable.IsActive;
	}

	// The Dubai cup won from its last opponent, up to its prize popup; its cup unlocks the fifth tournament, which
	// opens the challenges.
	internal static void WinTheDubaiCup(MenuLogic menu)
	{
		TournamentsData data = TournamentLogic.Instance.Data;
		for (int i = 0; i < 3; i++) data.TourArr[i].Status = 1;
		data.TourArr[3].Status = 0;
		// the tournaments screen was seen before (its first visit with two open would show season 3)
		PersistenceData.Instance.SaveData.First_S3 = true;
		StartTournament(menu, 3, data.TourArr[3].PlayerArr.Count - 1);
		TestGame.PlayRally(20, 120f);
		Assert.True(TestGame.RunUntil(() => menu.PopupWon.gameObject.activeSelf, 5f), "no cup");
	}

	[Fact]
	public void TournamentMatchIsWonAndTheNextOpponentComes()
	{
		MenuLogic menu = TestGame.Boot(folder, true);
		Tournament warsaw = StartTournament(menu, 0, 1);

		int taps = TestGame.PlayRally(20, 120f);

		Assert.True(TestGame.RunUntil(() => TableOpen(menu), 5f), "no table after the win");
		Assert.InRange(taps, 4, 9);
		Assert.True(menu.MenuTable.BtnSave.gameObject.activeSelf);
		Assert.Equal(2, warsaw.CurrPlayerNum);
		Assert.Equal(1, warsaw.Balance);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void MissedBallLosesTheMatch()
	{
		MenuLogic menu = TestGame.Boot(folder, true);
		Tournament warsaw = StartTournament(menu, 0, 1);

		Assert.True(TestGame.RunUntil(() => TableOpen(menu), 20f), "no table after the miss");
		Assert.True(menu.MenuTable.BtnSaveGray.activeSelf);
		// back to the saved opponent (none saved: the first), not on to the next
		Assert.Equal(0, warsaw.CurrPlayerNum);
		Assert.Equal(-1, warsaw.Balance);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void EndlessRunScoresUntilTheFirstMiss()
	{
		MenuLogic menu = TestGame.Boot(folder, true);
		// three won tournaments open the endless mode
		for (int i = 0; i < 3; i++) TournamentLogic.Instance.Data.TourArr[i].Status = 1;
		TestGame.Tap(menu.MenuMain, "BtnTournaments");
		Assert.True(menu.MenuTournament.BtnEndless.gameObject.activeSelf);
		TestGame.Tap(menu.MenuTournament, "BtnEndless");
		TestGame.Tap(menu.MenuEndless, "BtnPlay");
		Assert.True(TestGame.RunUntil(TestGame.IsPlaying, 5f), "the run did not start");

		Assert.Equal(5, TestGame.PlayRally(5, 60f));
		Assert.True(TestGame.RunUntil(() => menu.GetCurrMenu() == MenuLogic.MENU_TYPE.M_ENDLESS && menu.MenuEndless.IsActive, 20f), "the run did not end");

		int score = MonoBehaviourSingleton<MindBeh>.Instance.GetEndlessScore();
		Assert.InRange(score, 5, 10);
		Assert.Equal(score, PersistenceData.Instance.SaveData.EndlessScore);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void ChallengeIsWonWhenEveryMachineBallIsReturned()
	{
		MenuLogic menu = TestGame.Boot(folder, true);
		TestGame.Tap(menu.MenuMain, "BtnChallenge");
		ChallengeData challenge = PersistenceData.Instance.SaveData.ChallengeData;
		Assert.Equal(0, challenge.challengeId);
		Tournament ivory = TournamentLogic.Instance.Data.TourMachineArr[0];
		TestGame.Tap(menu.MenuChallenge, "ActiveChallenge/BtnPlay");
		Assert.True(TestGame.RunUntil(TestGame.IsPlaying, 5f), "the challenge did not start");
		Assert.Equal(7, menu.GameLogic.PlayerMachine.GetAllBallAmount());

		Assert.Equal(7, TestGame.PlayRally(7, 60f));

		Assert.True(TestGame.RunUntil(() => TableOpen(menu), 5f), "no table after the challenge");
		Assert.Equal(0, MonoBehaviourSingleton<MindBeh>.Instance.MachineBallCnt);
		Assert.Equal(1, ivory.CurrPlayerNum);
		Assert.Equal(4, challenge.Balls);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void ThePrizeOfTheCupThatOpensTheChallengesShowsAloneAndTheChallengeTipFollows()
	{
		MenuLogic menu = TestGame.Boot(folder, true);
		WinTheDubaiCup(menu);

		TestGame.Tap(menu.PopupWon, "BtnPlay");

		Assert.True(menu.PopupCharacter.gameObject.activeSelf);
		Assert.False(menu.TipChallenge.gameObject.activeSelf, "the challenge tip is over the prize");
		TestGame.Tap(menu.PopupCharacter, "BtnPlay");
		Assert.True(menu.TipChallenge.gameObject.activeSelf, "no challenge tip after the prize");
		Assert.Null(EngineHost.LastException);
	}
}
