using UnityEngine;

/// <summary>
/// Central menu controller: one screen (MenuBase) is open at a time; it also starts the managers
/// nothing else starts, moves between the menu layer and the court, and picks the screen shown
/// after a match.
/// </summary>
public class MenuLogic : MonoBehaviourSingleton<MenuLogic>
{
	public enum MENU_TYPE
	{
		M_MAIN,
		M_SETTINGS,
		M_ABOUT,
		M_CREDITS,
		M_CHARACTER,
		M_TOURNAMENT,
		M_TABLE,
		M_ENDLESS,
		M_CHALLENGE,
		M_MULTIPLAYER
	}

	public FadeMenu Fade;
	public GameLogic GameLogic;
	public Hud Hud;
	public GameObject MenuLayer;
	public GameObject Court;

	public MenuMain MenuMain;
	public MenuSettings MenuSettings;
	public MenuAbout MenuAbout;
	public MenuCreadits MenuCreadits;
	public MenuBase MenuCharacter;
	public MenuTournament MenuTournament;
	public MenuTable MenuTable;
	public MenuEndless MenuEndless;
	public MenuChallenge MenuChallenge;
	public MenuTableMultiplayer MenuTableMultiplayer;

	public PopupCharacter PopupCharacter;
	public PopupInfo PopupInfo;
	public PopupSave PopupSave;
	public PopupWon PopupWon;
	public PopupQuestion PopupQuestion;
	public PopupQuestion2Season PopupQuestion2Season;
	public PopupPromo PopupPromo;
	public PopupRateUs PopupRateUs;
	public PopupLanguage PopupLanguage;
	public TipChallenge TipChallenge;
	public TipMultiplayer TipMultiplayer;

	private MENU_TYPE currType = MENU_TYPE.M_MAIN;
	private MenuBase currMenu;

	void Start()
	{
		MonoBehaviourSingleton<SndManager>.Instance.StartManually();
		MonoBehaviourSingleton<SndManager>.Instance.PlayTheme(SndManager.THEME_TYPE.MENU);
		MonoBehaviourSingleton<GCManager>.Instance.StartGC();
		MonoBehaviourSingleton<Cloud>.Instance.StartManually();

		// Found while every screen is still open (the singleton looks among active objects only).
		MonoBehaviourSingleton<PlayerPreview>.Instance.RefreshAll();
		Hud.Show(false);
		PopupRateUs.Close();
		// Every screen starts closed (MenuMain's Close also closes its tips); then only the main one is opened.
		foreach (MENU_TYPE type in System.Enum.GetValues(typeof(MENU_TYPE)))
		{
			MenuBase menu = getMenu(type);
			if (menu != null)
				menu.Close();
		}
		SwitchMenu(MENU_TYPE.M_MAIN);

		// Last, so a launch from a challenge reminder can still switch to the challenge screen.
		MonoBehaviourSingleton<LocalPushNotify>.Instance.Init();
	}

	private MenuBase getMenu(MENU_TYPE type)
	{
		switch (type)
		{
		case MENU_TYPE.M_MAIN: return MenuMain;
		case MENU_TYPE.M_SETTINGS: return MenuSettings;
		case MENU_TYPE.M_ABOUT: return MenuAbout;
		case MENU_TYPE.M_CREDITS: return MenuCreadits;
		case MENU_TYPE.M_CHARACTER: return MenuCharacter;
		case MENU_TYPE.M_TOURNAMENT: return MenuTournament;
		case MENU_TYPE.M_TABLE: return MenuTable;
		case MENU_TYPE.M_ENDLESS: return MenuEndless;
		case MENU_TYPE.M_CHALLENGE: return MenuChallenge;
		case MENU_TYPE.M_MULTIPLAYER: return MenuTableMultiplayer;
		}
		return null;
	}

	public void SwitchMenu(MENU_TYPE type)
	{
		// The ladder's back button asks for M_MULTIPLAYER too; from the ladder itself it leaves to
		// the main screen (from the friendly summary it goes to the ladder).
		if (type == MENU_TYPE.M_MULTIPLAYER && currMenu == MenuTableMultiplayer && currMenu.IsActive
			&& !MenuTableMultiplayer.ContainerFriend.activeSelf)
		{
			type = MENU_TYPE.M_MAIN;
		}
		MenuBase menu = beginSwitch(type);
		if (menu != null)
			menu.Open();
		if (type == MENU_TYPE.M_CHARACTER)
			HardwareButtonService.AddListener(ClickCharacterExit);
	}

	/// <summary>
	/// Closes the open screen, shows the menu layer and makes the given screen the current one.
	/// </summary>
	private MenuBase beginSwitch(MENU_TYPE type)
	{
		CloseMenu();
		MenuLayer.SetActive(true);
		currType = type;
		currMenu = getMenu(type);
		return currMenu;
	}

	public MENU_TYPE GetCurrMenu()
	{
		return currType;
	}

	public void GoToGamePlay()
	{
		MenuLayer.SetActive(false);
		Court.SetActive(true);
	}

	public void CloseMenu()
	{
		HardwareButtonService.RemoveListener(ClickCharacterExit);
		if (currMenu != null && currMenu.IsActive)
			currMenu.Close();
		currMenu = null;
	}

	/// <summary>
	/// Exit of the character screen (its button and the back button); the chosen look is saved.
	/// </summary>
	public void ClickCharacterExit()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		PersistenceData.Instance.Save();
		SwitchMenu(MENU_TYPE.M_MAIN);
	}

	private void backToMenu()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTheme(SndManager.THEME_TYPE.MENU);
		MonoBehaviourSingleton<SndManager>.Instance.ThemeSilence(SndManager.THEME_TYPE.GAMEPLAY);
	}

	public void LunchTableWon(Tournament t)
	{
		backToMenu();
		beginSwitch(MENU_TYPE.M_TABLE);
		MenuTable.OpenWithTournament(t, true);
	}

	public void LunchTableLose(Tournament t)
	{
		backToMenu();
		if (t.Type == Tournament.T_TYPE.ENDLESS)
		{
			// The run's score goes to the leaderboard, and the saved best score is raised.
			int score = MonoBehaviourSingleton<MindBeh>.Instance.GetEndlessScore();
			if (score > PersistenceData.Instance.SaveData.EndlessScore)
			{
				PersistenceData.Instance.SaveData.EndlessScore = score;
				PersistenceData.Instance.Save();
			}
			MonoBehaviourSingleton<GCManager>.Instance.SubmitScore(score);
			SwitchMenu(MENU_TYPE.M_ENDLESS);
			return;
		}
		beginSwitch(MENU_TYPE.M_TABLE);
		MenuTable.OpenWithTournament(t, false);
	}

	public void LunchChallengeMenu()
	{
		backToMenu();
		SwitchMenu(MENU_TYPE.M_CHALLENGE);
	}

	public void LunchMultiplayerMenu(bool win)
	{
		backToMenu();
		if (MonoBehaviourSingleton<ServerMultiLogic>.Instance.MatchInvite == ServerMultiLogic.MATCH_TYPE.MM_INVITE)
		{
			beginSwitch(MENU_TYPE.M_MULTIPLAYER);
			MenuTableMultiplayer.OpenWithFriend(win);
		}
		else
		{
			SwitchMenu(MENU_TYPE.M_MULTIPLAYER);
		}
	}
}
