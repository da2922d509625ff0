// The start program, the host's part only: it registers the game's scenes, loads scene 0 and runs the engine's
// frames at a fixed step until the game quits, or for as many seconds as the command line says. The log
// (Debug.Log) goes to the console.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	private const float STEP = 1f / 30f;

	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : float.PositiveInfinity;
		GameScenes.Register();
		SceneManager.LoadScene(0);
		for (float passed = 0f; passed < seconds - 0.0001f && !EngineHost.QuitRequested; passed += STEP)
		{
			// A system dialog is asked on the console; with no console to answer it, it is declined (the player's No).
			if (AndroidDialog.Current != null)
			{
				System.Console.WriteLine(AndroidDialog.Current.Title + ": " + AndroidDialog.Current.Message + " [y/N]");
				string answer = System.Console.IsInputRedirected ? null : System.Console.ReadLine();
				AndroidDialog.Current.Answer(answer == "y" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
			}
			EngineHost.Frame(STEP);
		}
		MenuLogic menu = MonoBehaviourSingleton<MenuLogic>.GetInstance();
		Debug.Log("Example: stopped after " + Time.realtimeSinceStartup + " s" + (menu != null ? ", menu " + menu.GetCurrMenu() : string.Empty));
		return 0;
	}
}
