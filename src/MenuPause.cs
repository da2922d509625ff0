using UnityEngine;

/// <summary>
/// Pause panel of the match (Hud.Pause). Show stops the match; resume plays the countdown, whose
/// end (PauseCount.End) calls Close; quit ends the match as a loss.
/// </summary>
public class MenuPause : MonoBehaviour
{
	/// <summary>
	/// True from Show until Close, countdown included; MindBeh ignores taps meanwhile.
	/// </summary>
	public static bool IN_USE = false;

	public GameObject Menu;
	public PauseCount Count;
	public UILabel TxtCount;
	public float CountTime = 3f;

	private bool stopped;
	private float timeScaleBefore = 1f;
	private bool counting;
	private float countEnd;

	void Awake()
	{
		IN_USE = false;
	}

	/// <summary>
	/// Also the back-button listener during a match, so it takes no arguments.
	/// </summary>
	public void Show()
	{
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		// No pause during a tutorial step, as in Hud.OnApplicationPause.
		if (IN_USE || !mind.IsPlaying() || mind.TutState != MindBeh.TUT_STATE.T_INVALID)
			return;

		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		// Set after activation, as a first activation runs Awake.
		IN_USE = true;
		counting = false;
		Menu.SetActive(true);
		Count.gameObject.SetActive(false);

		// An online match cannot be stopped; only the panel shows there.
		if (!mind.IsMultiplayerMode())
		{
			stopped = true;
			timeScaleBefore = Time.timeScale;
			Time.timeScale = 0f;
			AudioListener.pause = true;
		}
		HardwareButtonService.AddListener(ClickResume);
	}

	public void ClickResume()
	{
		if (!IN_USE || counting)
			return;

		HardwareButtonService.RemoveListener(ClickResume);
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		// With time running (online match) there is nothing to count down.
		if (!stopped)
		{
			Close();
			return;
		}
		Menu.SetActive(false);
		Count.gameObject.SetActive(true);
		counting = true;
		// Time is stopped, so the countdown runs on real time.
		countEnd = Time.realtimeSinceStartup + CountTime;
		TxtCount.text = System.Math.Ceiling(CountTime).ToString();
	}

	void Update()
	{
		if (!counting)
			return;

		float left = countEnd - Time.realtimeSinceStartup;
		if (left > 0f)
		{
			TxtCount.text = System.Math.Ceiling(left).ToString();
			return;
		}
		Count.End();
	}

	public void ClickQuit()
	{
		if (!IN_USE || counting)
			return;

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		Close();
		// A tutorial step may have stopped time before the pause; the summary needs it running.
		Time.timeScale = 1f;
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		if (mind.IsMultiplayerMode())
		{
			MonoBehaviourSingleton<ServerMultiLogic>.Instance.ForceQuitMatch();
		}
		else
		{
			// The same as a missed ball.
			mind.PlayerMachine.Clear();
			mind.EndGameLose();
		}
	}

	/// <summary>
	/// Harmless when already closed: Hud.Init calls it before every match.
	/// </summary>
	public void Close()
	{
		HardwareButtonService.RemoveListener(ClickResume);
		counting = false;
		Count.gameObject.SetActive(false);
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
		if (stopped)
		{
			stopped = false;
			Time.timeScale = timeScaleBefore;
			AudioListener.pause = false;
		}
		IN_USE = false;
	}
}
