/*
 * Singleton tip about the challenge mode, shown on screen and parked at Declaration.TRASH when
 * closed.
 */
using SA.Common.Pattern;
using UnityEngine;

public class TipChallenge : MonoBehaviourSingleton<TipChallenge>
{
	public void Close (bool force = false)
	{
		gameObject.SetActive (false);
		transform.localPosition = Declaration.TRASH;
		// A normal close calls back into the main menu's challenge tip logic; force skips that
		// callback.
		if (!force) {
			MonoBehaviourSingleton<MenuLogic>.Instance.MenuMain.TipChallengeLogic ();
		}
	}

	public void Show ()
	{
		transform.localPosition = Vector3.zero;
		gameObject.SetActive (true);
		// Opening the tip turns off the challenge menu's notification.
		MonoBehaviourSingleton<MenuLogic>.Instance.MenuChallenge.ForceNotifyOff();
	}
}
