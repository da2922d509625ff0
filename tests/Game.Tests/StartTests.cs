using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The start (issue 9): the splash scene gives way to the main screen of the game scene, with the save loaded.
public class StartTests : GameTest
{
	[Fact]
	public void SplashGivesWayToTheMainScreen()
	{
		MenuLogic menu = TestGame.Boot(folder);

		Assert.Null(EngineHost.LastException);
		Assert.Equal(1, TestGame.DialogsAnswered);
		Assert.Equal(MenuLogic.MENU_TYPE.M_MAIN, menu.GetCurrMenu());
		Assert.False(menu.MenuTournament.gameObject.activeSelf);
		Assert.False(menu.Hud.gameObject.activeSelf);
		// the splash's objects live on; the tournaments come from Resources/init
		Assert.NotNull(PersistenceData.Instance);
		Assert.Same(GoogleAds.Instance, ASingleton<AdsManager>.Instance.googleAds);
		TournamentsData data = TournamentLogic.Instance.Data;
		Assert.Same(PersistenceData.Instance.SaveData.TournamentsData, data);
		Assert.Equal(12, data.TourArr.Count);
		Assert.Equal(23, data.TourMachineArr.Count);
		Assert.Equal(5, data.T_Warsaw.PlayerArr.Count);
		Assert.Contains(" ", TournamentLogic.Instance.Players[data.T_Warsaw.GetPlayerId()].Name);
	}

	[Fact]
	public void TheInitDataReadsTheSameOnADeviceWithCommaDecimals()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			TestGame.Boot(folder);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}

		PlayerData adam = TournamentLogic.Instance.Players[0];
		Assert.Equal(2.6f, adam.RectScale);
		Assert.Equal(new Vector2(6f, 7f), adam.BallSpeed);
		Assert.Null(EngineHost.LastException);
	}

	[Fact]
	public void SavedProgressIsLoadedAtTheNextStart()
	{
		MenuLogic menu = TestGame.Boot(folder, acceptTerms: true);
		Assert.True(PersistenceData.Instance.SaveData.Terms);
		TestGame.Tap(menu.MenuMain, "BtnSettings");
		Assert.Equal(MenuLogic.MENU_TYPE.M_SETTINGS, menu.GetCurrMenu());
		TestGame.Tap(menu.MenuSettings, "BtnSfx");
		Assert.False(PersistenceData.Instance.SaveData.Sfx);

		// the app starts again on the same device: the accepted terms ask nothing, the setting is back
		menu = TestGame.Boot(folder);

		Assert.Equal(0, TestGame.DialogsAnswered);
		Assert.True(PersistenceData.Instance.SaveData.Terms);
		Assert.False(PersistenceData.Instance.SaveData.Sfx);
		TestGame.Tap(menu.MenuMain, "BtnSettings");
		Assert.Equal(Localization.Get("MENU_SETTINGS_OFF"), menu.MenuSettings.TxtSfx.text);
	}
}
