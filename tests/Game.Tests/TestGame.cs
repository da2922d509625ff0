using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Shared by the tests: a fresh start of the game, as a new process on the device, up to its main screen.
public static class TestGame
{
	public const float Step = 1f / 30f;

	// System dialogs (AndroidDialog) answered by the last Boot or RunUntil.
	public static int DialogsAnswered;

	// A new empty save folder under the temp folder.
	public static string NewDataFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "tennis-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	// EngineHost.Reset with the save kept in dataFolder (a new empty one when null), then the start: scene 0 is
	// loaded and frames run until the main screen of scene 1 is up. The player answers the terms dialog of a first
	// start with acceptTerms.
	public static MenuLogic Boot(string dataFolder = null, bool acceptTerms = false)
	{
		EngineHost.Reset();
		EngineHost.PersistentDataFolder = dataFolder ?? NewDataFolder();
		GameScenes.Register();
		DialogsAnswered = 0;
		SceneManager.LoadScene(0);
		Assert.True(RunUntil(IsAtMain, 30f, acceptTerms), "the main screen did not come up");
		return MonoBehaviourSingleton<MenuLogic>.GetInstance();
	}

	// Scene 1 is loaded and its main screen is the open one.
	public static bool IsAtMain()
	{
		MenuLogic menu = MonoBehaviourSingleton<MenuLogic>.GetInstance();
		return menu != null && menu.GetCurrMenu() == MenuLogic.MENU_TYPE.M_MAIN && menu.MenuMain.IsActive;
	}

	// Frames at the fixed step until done holds, for at most that many seconds of frame time; a system dialog on
	// screen is answered yes or no as the player would.
	public static bool RunUntil(Func<bool> done, float seconds, bool yes = false)
	{
		for (float passed = 0f; passed < seconds; passed += Step)
		{
			if (done())
			{
				return true;
			}
			if (AndroidDialog.Current != null)
			{
				DialogsAnswered++;
				AndroidDialog.Current.Answer(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
			}
			EngineHost.Frame(Step);
		}
		return done();
	}

	// The player's tap on the button at path under that object.
	public static void Tap(Component parent, string path)
	{
		Transform button = parent.transform.Find(path);
		Assert.True(button != null, "no button " + path + " under " + parent.name);
		button.GetComponent<UIButton>().OnClick();
	}
}
