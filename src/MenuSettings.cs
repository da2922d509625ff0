/*
 * A settings screen whose sound-effect, music and commentary switches each flip one bool in the
 * save, write the save at once, and redraw every label through ForceRefresh. Open and Close add
 * and remove ClickExit as the back-button listener, so the back button leads to the main screen
 * only while this screen is open.
 */
using UnityEngine;

/// <summary>
/// Settings screen: sound effect, music and commentary switches (saved; SndManager reads them),
/// the language popup and the about screen.
/// </summary>
public class MenuSettings : MenuBase
{
	/// <summary>
	/// Each label shows the localized on or off text of its switch; only ForceRefresh sets them.
	/// </summary>
	public UILabel TxtSfx;
	public UILabel TxtMusic;
	public UILabel TxtVoice;
	public UILabel TxtLanguage;

	public override void Open()
	{
		base.Open();
		ForceRefresh();
		HardwareButtonService.AddListener(ClickExit);
	}

	public override void Close()
	{
		base.Close();
		HardwareButtonService.RemoveListener(ClickExit);
	}

	/// <summary>
	/// Reads the current save and redraws all four labels; the texts keep their old language until
	/// this runs again.
	/// </summary>
	public void ForceRefresh()
	{
		SaveData data = PersistenceData.Instance.SaveData;
		TxtSfx.text = onOff(data.Sfx);
		TxtMusic.text = onOff(data.Music);
		TxtVoice.text = onOff(data.Voice);
		// The language name is shown as Localization stores it, not looked up through
		// Localization.Get.
		TxtLanguage.text = Localization.language;
	}

	private string onOff(bool on)
	{
		return Localization.Get(on ? "MENU_SETTINGS_ON" : "MENU_SETTINGS_OFF");
	}

	public void ClickExit()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_MAIN);
	}

	public void ClickSfx()
	{
		// Unlike the other switches, the flip comes before PlayTap, so this tap already follows
		// the new setting.
		PersistenceData.Instance.SaveData.Sfx = !PersistenceData.Instance.SaveData.Sfx;
		PersistenceData.Instance.Save();
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		ForceRefresh();
	}

	public void ClickMusic()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		PersistenceData.Instance.SaveData.Music = !PersistenceData.Instance.SaveData.Music;
		PersistenceData.Instance.Save();
		// SndManager reads Music only when a theme starts, so the playing menu theme is started or
		// stopped here.
		if (PersistenceData.Instance.SaveData.Music)
			MonoBehaviourSingleton<SndManager>.Instance.PlayTheme(SndManager.THEME_TYPE.MENU);
		else
			MonoBehaviourSingleton<SndManager>.Instance.ThemeMenu.Stop();
		ForceRefresh();
	}

	public void ClickVoice()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		PersistenceData.Instance.SaveData.Voice = !PersistenceData.Instance.SaveData.Voice;
		PersistenceData.Instance.Save();
		ForceRefresh();
	}

	public void ClickLanguage()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.PopupLanguage.Show();
	}

	public void ClickAbout()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_ABOUT);
	}
}
