using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A test on a new empty save folder; the engine is reset and the folder removed after it.
public abstract class GameTest : IDisposable
{
	protected readonly string folder = TestGame.NewDataFolder();

	public void Dispose()
	{
		EngineHost.Reset();
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}
}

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
	// start with acceptTerms; the device has no internet from the start unless online.
	public static MenuLogic Boot(string dataFolder = null, bool acceptTerms = false, bool online = true)
	{
		EngineHost.Reset();
		EngineHost.PersistentDataFolder = dataFolder ?? NewDataFolder();
		if (!online) EngineHost.InternetReachability = NetworkReachability.NotReachable;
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

	static readonly FieldInfo pendingBalls = typeof(MindBeh).GetField("fourArry", BindingFlags.NonPublic | BindingFlags.Instance);

	// The timing bar a tap given now scores on, or null. MindBeh taps the bar of its oldest pending ball when that
	// ball comes from PlayerUp and is not yet hit; a tap scores while the bar's line is inside its rect, 100 points
	// in the middle fifth (Timer.InputDevice). The tap is read in the next frame before the pool bars (made after
	// MindBeh) move their line, so at the line's present place: due once the line is down to the rect's middle band.
	public static Timer DueTimer()
	{
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.GetInstance();
		if (mind == null || !mind.IsPlaying() || mind.PlayerDown.InputStrike || Time.timeScale == 0f) return null;
		List<FourData> balls = (List<FourData>)pendingBalls.GetValue(mind);
		if (balls.Count == 0 || balls[0].Timer == null || balls[0].Ball.BallFromPlayer != mind.PlayerUp) return null;
		Timer timer = balls[0].Timer;
		float line = timer.TransLine.position.z, rect = timer.TransRect.position.z;
		return line <= rect + timer.TransRect.localScale.y * 0.6f && line > rect ? timer : null;
	}

	// A match is on (between its start and its end).
	public static bool IsPlaying()
	{
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.GetInstance();
		return mind != null && mind.IsPlaying();
	}

	// The player's tap on the court (below the buttons at the top) when a bar is due; true when tapped.
	public static bool TapWhenDue()
	{
		if (DueTimer() == null) return false;
		EngineHost.Tap(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
		return true;
	}

	// Frames of a match with a tap on each ball in time, until that many taps were made or the match is over
	// (at most that many seconds); returns the taps made.
	public static int PlayRally(int taps, float seconds = 120f)
	{
		int made = 0;
		for (float passed = 0f; passed < seconds && made < taps; passed += Step)
		{
			if (!IsPlaying()) break;
			if (TapWhenDue()) made++;
			EngineHost.Frame(Step);
		}
		return made;
	}
}
