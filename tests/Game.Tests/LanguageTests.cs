using System;
using System.IO;
using UnityEngine;
using Xunit;

// Choosing a language in the language popup (NGUI buttons and labels, the Localization stand-in) and keeping it after a restart.
public class LanguageTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "language-" + Guid.NewGuid());
	readonly string oldFolder = EngineHost.PersistentDataFolder;

	public LanguageTests()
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

	static UILabel Label(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<UILabel>();
	}

	static PadButton Button(string name, Transform parent, EventDelegate.Callback click)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		PadButton button = go.AddComponent<PadButton>();
		button.onClick.Add(new EventDelegate(click));
		return button;
	}

	// The parts of the menu scene the popup touches: save data, sound, the settings screen and the popup with its buttons.
	static PopupLanguage BuildPopup(out MenuSettings settings)
	{
		new GameObject("PersistenceData").AddComponent<PersistenceData>();

		GameObject snd = new GameObject("SndManager");
		new GameObject("SfxAnchor").transform.parent = snd.transform;
		SndManager sndManager = snd.AddComponent<SndManager>();
		sndManager.SfxTap = new AudioClip[] { new AudioClip() };
		sndManager.StartManually();

		MenuLogic menuLogic = new GameObject("MenuLogic").AddComponent<MenuLogic>();
		settings = new GameObject("MenuSettings").AddComponent<MenuSettings>();
		settings.TxtSfx = Label("TxtSfx", settings.transform);
		settings.TxtMusic = Label("TxtMusic", settings.transform);
		settings.TxtVoice = Label("TxtVoice", settings.transform);
		settings.TxtLanguage = Label("TxtLanguage", settings.transform);
		menuLogic.MenuSettings = settings;

		PopupLanguage popup = new GameObject("PopupLanguage").AddComponent<PopupLanguage>();
		popup.BtnEnglish = Button("BtnEnglish", popup.transform, popup.ClickEnglish);
		popup.BtnSpanish = Button("BtnSpanish", popup.transform, popup.ClickSpanish);
		popup.BtnChina = Button("BtnChina", popup.transform, popup.ClickChinaT);
		popup.BtnExit = Button("BtnExit", popup.transform, popup.ClickExit);
		return popup;
	}

	[Theory]
	[InlineData("BtnSpanish", 1)]
	[InlineData("BtnChina", 10)]
	[InlineData("BtnEnglish", 0)]
	public void ChosenLanguageIsShownAndItsIndexSurvivesARestart(string buttonName, int index)
	{
		MenuSettings settings;
		PopupLanguage popup = BuildPopup(out settings);
		string language = index == 1 ? Declaration.LANGUAGE_SPANISH : index == 10 ? Declaration.LANGUAGE_CHINESE_T : Declaration.LANGUAGE_ENGLISH;
		popup.Show();

		popup.transform.Find(buttonName).GetComponent<PadButton>().OnClick();

		Assert.Equal(language, Localization.language);
		Assert.Equal(language, settings.TxtLanguage.text);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal(index, PersistenceData.Instance.SaveData.LanguageIndex);

		EngineHost.Reset();
		Assert.Equal("English", Localization.language);
		PersistenceData data = new GameObject("PersistenceData").AddComponent<PersistenceData>();
		Assert.Equal(index, data.SaveData.LanguageIndex);
	}

	[Fact]
	public void ExitKeepsTheLanguageAndADisabledButtonDoesNothing()
	{
		MenuSettings settings;
		PopupLanguage popup = BuildPopup(out settings);
		popup.Show();
		popup.BtnSpanish.isEnabled = false;

		popup.BtnSpanish.OnClick();
		Assert.True(popup.gameObject.activeSelf);
		popup.BtnExit.OnClick();

		Assert.Equal("English", Localization.language);
		Assert.Equal(0, PersistenceData.Instance.SaveData.LanguageIndex);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal(-1000f, popup.transform.localPosition.x);
	}
}
