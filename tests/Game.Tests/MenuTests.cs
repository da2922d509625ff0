using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The menus (issue 7) as the player meets them in the game scene: moving between screens, the pause of a match,
// the settings.
public class MenuTests : GameTest
{
	// A tap on a button the player can see.
	static void Press(Component parent, string path)
	{
		Transform button = parent.transform.Find(path);
		Assert.True(button != null && button.gameObject.activeInHierarchy, path + " is not on screen");
		TestGame.Tap(parent, path);
	}

	static void AssertOpen(MenuLogic menu, MenuLogic.MENU_TYPE type, MenuBase open, MenuBase closed)
	{
		Assert.Equal(type, menu.GetCurrMenu());
		Assert.True(open.IsActive && open.gameObject.activeSelf);
		Assert.False(closed.IsActive || closed.gameObject.activeSelf);
	}

	// From the main screen into the second match of the first tournament (its first one is the tutorial, without
	// the pause button), up to the running match.
	static MindBeh StartMatch(MenuLogic menu)
	{
		TournamentLogic.Instance.Data.T_Warsaw.CurrPlayerNum = 1;
		Press(menu.MenuMain, "BtnTournaments");
		Press(menu.MenuTournament.TourAnchor, "T_Warsaw");
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		Assert.True(TestGame.RunUntil(() => mind.IsPlaying() && menu.Hud.BtnPause.activeInHierarchy, 5f), "the match did not start");
		Assert.False(MenuPause.IN_USE);
		Assert.Equal(1f, Time.timeScale);
		return mind;
	}

	static void Run(float seconds)
	{
		for (float passed = 0f; passed < seconds; passed += TestGame.Step) EngineHost.Frame(TestGame.Step);
	}

	// The back button: HardwareButtonService runs the newest listener in the next frame.
	static void Back()
	{
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame(TestGame.Step);
	}

	[Fact]
	public void AMainScreenButtonOpensItsScreenAndExitReturns()
	{
		MenuLogic menu = TestGame.Boot(folder);

		Press(menu.MenuMain, "BtnTournaments");
		AssertOpen(menu, MenuLogic.MENU_TYPE.M_TOURNAMENT, menu.MenuTournament, menu.MenuMain);

		Press(menu.MenuTournament, "BtnExit");
		AssertOpen(menu, MenuLogic.MENU_TYPE.M_MAIN, menu.MenuMain, menu.MenuTournament);
	}

	[Fact]
	public void TheMultiplayerLadderBackButtonLeavesToTheMainScreen()
	{
		// the ladder's exit asks for M_MULTIPLAYER again; from the ladder that means the main screen
		MenuLogic menu = TestGame.Boot(folder);
		Press(menu.MenuMain, "BtnMultiplayer");
		AssertOpen(menu, MenuLogic.MENU_TYPE.M_MULTIPLAYER, menu.MenuTableMultiplayer, menu.MenuMain);

		Press(menu.MenuTableMultiplayer, "BtnExit");

		AssertOpen(menu, MenuLogic.MENU_TYPE.M_MAIN, menu.MenuMain, menu.MenuTableMultiplayer);
	}

	[Fact]
	public void PauseStopsTheMatchAndTheCountdownResumesIt()
	{
		MenuLogic menu = TestGame.Boot(folder);
		MindBeh mind = StartMatch(menu);
		MenuPause pause = menu.Hud.Pause;

		Press(menu.Hud, "BtnPause");
		Assert.True(MenuPause.IN_USE && pause.Menu.activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		float time = Time.time;
		Run(1f);
		Assert.Equal(time, Time.time);

		// the countdown runs on real time while the match stays stopped
		Press(pause, "Menu/BtnResume");
		Assert.False(pause.Menu.activeSelf);
		Run(2.5f);
		Assert.True(MenuPause.IN_USE);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(TestGame.RunUntil(() => !MenuPause.IN_USE, 1f), "the countdown did not end");

		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(pause.gameObject.activeSelf);
		EngineHost.Frame(TestGame.Step);
		Assert.True(Time.time > time);
		Assert.True(mind.IsPlaying());
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void QuittingFromThePauseEndsTheMatchAsALoss()
	{
		MenuLogic menu = TestGame.Boot(folder);
		MindBeh mind = StartMatch(menu);
		Press(menu.Hud, "BtnPause");

		Press(menu.Hud.Pause, "Menu/BtnQuit");

		Assert.False(MenuPause.IN_USE || menu.Hud.Pause.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(mind.IsPlaying());
		Assert.True(TestGame.RunUntil(() => menu.MenuTable.IsActive, 5f), "the table did not open");
		Assert.Equal(MenuLogic.MENU_TYPE.M_TABLE, menu.GetCurrMenu());
		Assert.False(menu.Hud.gameObject.activeSelf);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void ALanguageChosenInSettingsIsKeptAfterARestart()
	{
		MenuLogic menu = TestGame.Boot(folder);
		Press(menu.MenuMain, "BtnSettings");
		Press(menu.MenuSettings, "BtnLanguage");

		// traditional Chinese is saved as 10, out of the buttons' order
		Press(menu.PopupLanguage, "BtnChinaT");

		Assert.Equal(Declaration.LANGUAGE_CHINESE_T, Localization.language);
		Assert.Equal(10, PersistenceData.Instance.SaveData.LanguageIndex);
		Assert.False(menu.PopupLanguage.gameObject.activeSelf);
		Assert.Equal(Declaration.LANGUAGE_CHINESE_T, menu.MenuSettings.TxtLanguage.text);
		Press(menu.MenuSettings, "BtnExit");
		Assert.Equal(MenuLogic.MENU_TYPE.M_MAIN, menu.GetCurrMenu());

		// a restart forgets the language (Reset sets English) until the start reads the save
		TestGame.Boot(folder);

		Assert.Equal(Declaration.LANGUAGE_CHINESE_T, Localization.language);
	}

	[Fact]
	public void TheMusicSwitchStopsAndRestartsTheMenuTheme()
	{
		MenuLogic menu = TestGame.Boot(folder);
		AudioSource theme = SndManager.Instance.ThemeMenu;
		Assert.True(theme.isPlaying);
		Press(menu.MenuMain, "BtnSettings");

		Press(menu.MenuSettings, "BtnMusic");
		Assert.False(PersistenceData.Instance.SaveData.Music);
		Assert.False(theme.isPlaying);
		Assert.Equal(Localization.Get("MENU_SETTINGS_OFF"), menu.MenuSettings.TxtMusic.text);

		Press(menu.MenuSettings, "BtnMusic");
		Assert.True(PersistenceData.Instance.SaveData.Music);
		Assert.True(theme.isPlaying);
	}

	// The main screen's back button opens the quit popup once the rating popup is answered, once the player
	// came back from the credits and once from the endless mode; the screens left behind keep no listener of theirs
	// on the stack.
	[Fact]
	public void BackOnTheMainScreenOpensTheQuitPopupAfterTheRatingTheCreditsAndTheEndlessMode()
	{
		MenuLogic menu = null;
		Transform quit = null;
		foreach (var answer in new[] { new { button = "BtnYes", rateUs = 1 }, new { button = "BtnNo", rateUs = -1 } })
		{
			// a start with the rating not yet answered shows the rating popup
			menu = TestGame.Boot(folder);
			Press(menu.PopupRateUs, answer.button);
			quit = menu.PopupRateUs.transform.parent.Find("PopupQuit");

			Back();

			Assert.True(quit.gameObject.activeSelf, "no quit popup after " + answer.button);
			Assert.Equal(answer.rateUs, PersistenceData.Instance.SaveData.RateUs);
			Press(quit, "BtnNo");
			PersistenceData.Instance.SaveData.RateUs = 0;
			PersistenceData.Instance.Save();
		}

		Press(menu.MenuMain, "BtnSettings");
		Press(menu.MenuSettings, "BtnAbout");
		Press(menu.MenuAbout, "BtnCredits");
		Press(menu.MenuCreadits, "BtnExit");
		Press(menu.MenuSettings, "BtnExit");
		BackOpensTheQuitPopup(menu, quit, menu.MenuSettings, "the credits");

		// three won tournaments open the endless mode
		for (int i = 0; i < 3; i++) TournamentLogic.Instance.Data.TourArr[i].Status = 1;
		Press(menu.MenuMain, "BtnTournaments");
		Press(menu.MenuTournament, "BtnEndless");
		Press(menu.MenuEndless, "BtnExit");
		BackOpensTheQuitPopup(menu, quit, menu.MenuTournament, "the endless mode");
	}

	// The back button on the main screen, come back from that screen: the quit popup opens (and is closed again).
	static void BackOpensTheQuitPopup(MenuLogic menu, Transform quit, MenuBase left, string after)
	{
		Back();

		AssertOpen(menu, MenuLogic.MENU_TYPE.M_MAIN, menu.MenuMain, left);
		Assert.True(quit.gameObject.activeSelf, "no quit popup after " + after);
		Press(quit, "BtnNo");
	}

	[Fact]
	public void TheTableOpenedWithoutATournamentPlaysNothingAndLeavesByTheBackButton()
	{
		MenuLogic menu = TestGame.Boot(folder);
		menu.SwitchMenu(MenuLogic.MENU_TYPE.M_TABLE);

		Press(menu.MenuTable, "BtnPlay");
		Back();

		AssertOpen(menu, MenuLogic.MENU_TYPE.M_TOURNAMENT, menu.MenuTournament, menu.MenuTable);
		Assert.Null(EngineHost.LastException);
	}

	// A table's rows come from one pool: a row blank on a shorter table shows the selection when it is the
	// opponent's row of the next; a one-word name has no surname.
	[Fact]
	public void TableRowsShowAOneWordNameAndTheSelectionOnARowThatWasBlank()
	{
		MenuLogic menu = TestGame.Boot(folder);
		TournamentsData data = TournamentLogic.Instance.Data;
		menu.LunchTableWon(data.TourMachineArr[0]);
		Tournament warsaw = data.T_Warsaw;
		TournamentLogic.Instance.Players[warsaw.PlayerArr[0]].Name = "Zed";
		warsaw.CurrPlayerNum = 3;

		menu.LunchTableWon(warsaw);

		OpponentData first = menu.MenuTable.TourAnchor.Find("p_0").GetComponent<OpponentData>();
		Assert.Equal(new[] { "Zed", "" }, new[] { first.TxtName.text, first.TxtSurName.text });
		UI2DSprite selected = menu.MenuTable.TourAnchor.Find("p_3").GetComponent<OpponentData>().SprSelected;
		Assert.True(selected.enabled && selected.gameObject.activeInHierarchy, "the opponent's row is not selected");
		Assert.Null(EngineHost.LastException);
	}

	// An outfit not unlocked (a save from before a reset of the unlocks): a step left goes to the last unlocked one.
	[Fact]
	public void AStepLeftFromAnOutfitNotUnlockedGoesToTheLastUnlocked()
	{
		MenuLogic menu = TestGame.Boot(folder);
		SaveData save = PersistenceData.Instance.SaveData;
		List<int> unlocked = save.GetUnlockLooks();
		save.SkinIndex = save.ShirtIndex = save.ShortsIndex = Array.IndexOf(save.SkinTab, 0);
		Press(menu.MenuMain, "BtnCharacter");

		Press(menu.MenuCharacter, "BtnSkinLeft");
		Press(menu.MenuCharacter, "BtnTShirtLeft");
		Press(menu.MenuCharacter, "BtnShortsLeft");

		int last = unlocked[unlocked.Count - 1];
		Assert.Equal(new[] { last, last, last }, new[] { save.SkinIndex, save.ShirtIndex, save.ShortsIndex });
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void BackInTheTutorialOpensNoPause()
	{
		MenuLogic menu = TestGame.Boot(folder);
		Press(menu.MenuMain, "BtnTournaments");
		Press(menu.MenuTournament.TourAnchor, "T_Warsaw");
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		// the first step: the ball stops and the hint waits for a tap
		Assert.True(TestGame.RunUntil(() => mind.TutState == MindBeh.TUT_STATE.T_USER_1_TOUCH, 10f), "the tutorial did not stop");

		Back();

		Assert.False(MenuPause.IN_USE || menu.Hud.Pause.gameObject.activeSelf);
		Assert.True(mind.IsPlaying());
	}
}
