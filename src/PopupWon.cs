/*
 * Shows the victory popup for a finished tournament and, when the player leaves it, hands control
 * back to the main menu. Show marks the popup as active and may unlock a prize character, saving
 * it and syncing it to the cloud. It also unlocks the achievement tied to the tournament id and
 * registers Click with the hardware button service. Click, fired by that listener, the B button in
 * LateUpdate or the play button, undoes all of this. It returns to the main menu, restores the
 * menu music and opens the character popup when Show granted a prize. The two methods share the
 * tournament and prizeId fields, so Show must run before Click.
 */
using System;
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.UI;

public class PopupWon : MonoBehaviour
{
	public PadButton BtnPlay;
	private Tournament tournament;
	/// <summary>
	/// Holds -1 when Show granted no character; otherwise the unlocked character id, which Click
	/// uses to choose between menu tips and the character popup.
	/// </summary>
	private int prizeId;
	void Start ()
	{
	}

	public void Show (Tournament t)
	{
		// Resetting first keeps a prize from an earlier Show from leaking into this Click.
		prizeId = -1;
		MonoBehaviourSingleton<PlayerPreview>.Instance.RefreshAll ();
		tournament = t;
		gameObject.SetActive (true);
		transform.localPosition = Vector3.zero;
		MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.FlashActive (true);
		// Winning a machine challenge always unlocks the challenge's prize, with none of the
		// checks used for other tournament types.
		if (tournament.Type == Tournament.T_TYPE.MACHINE) {
			prizeId = MonoBehaviourSingleton<MenuLogic>.Instance.MenuChallenge.AbsolutePrizeId;
			PersistenceData.Instance.SaveData.UnlockCharacter (prizeId, true, false);
			MonoBehaviourSingleton<LocalPushNotify>.Instance.CancelAllChallengeBall ();
			float cdWin = 0;
			// 3 * 24 * 3600 = 259200, three days counted in seconds, passed on as the cooldown
			// before the next challenge.
			cdWin = 3 * 24 * 3600;
			PersistenceData.Instance.SaveData.ChallengeData.ChangeAfterWin (cdWin);
			// Pending challenge notifications were cancelled above, so only this one, timed from
			// the new state, stays scheduled.
			MonoBehaviourSingleton<LocalPushNotify>.Instance.SchedulChallengeTour (
			    (int)PersistenceData.Instance.SaveData.ChallengeData.GetTimeToNext ());
			MonoBehaviourSingleton<Cloud>.Instance.WriteData (Cloud.CLOUD_KEY.C_CHALLENGE);
		} else if (tournament.Status == (int)ETournStatus.Won && tournament.TakePrize == false &&
		           tournament.IdPrize != -1 && !PersistenceData.Instance.SaveData.IsUnlocked (tournament.IdPrize)) {
			// Setting TakePrize means a second Show for the same won tournament fails the
			// condition above and does not grant the prize again.
			tournament.TakePrize = true;
			prizeId = tournament.IdPrize;
			PersistenceData.Instance.SaveData.UnlockCharacter (prizeId, true, false);
			MonoBehaviourSingleton<Cloud>.Instance.WriteData (Cloud.CLOUD_KEY.C_CHARACTER);
		}

		// Ids 0–11 and 200–211 each map to one achievement; any other id unlocks none.
		if (tournament.Id == 0)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_WARSAW);
		else if (tournament.Id == 1)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_TOKIO);
		else if (tournament.Id == 2)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_BERLIN);
		else if (tournament.Id == 3)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_DUBAI);
		else if (tournament.Id == 4)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_NEWYORK);
		else if (tournament.Id == 5)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_SYDNEY);
		else if (tournament.Id == 6)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_LONDON);
		else if (tournament.Id == 7)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_TORONTO);
		else if (tournament.Id == 8)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_MOSCOW);
		else if (tournament.Id == 9)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_LOSANGELES);
		else if (tournament.Id == 10)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_BEIJING);
		else if (tournament.Id == 11)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_T_PARIS);

		else if (tournament.Id == 200)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_LIVERPOOL);
		else if (tournament.Id == 201)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_NEWCASTLE);
		else if (tournament.Id == 202)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_MANCHESTER);
		else if (tournament.Id == 203)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_YORK);
		else if (tournament.Id == 204)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_GLASGOW);
		else if (tournament.Id == 205)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_BIRMINGHAM);
		else if (tournament.Id == 206)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_OXFORD);
		else if (tournament.Id == 207)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_CAMBRIDGE);
		else if (tournament.Id == 208)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_BRISTOL);
		else if (tournament.Id == 209)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_CARDIFF);
		else if (tournament.Id == 210)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_EDINBURG);
		else if (tournament.Id == 211)
			GooglePlayManager.Instance.UnlockAchievementById (Declaration.GC_ACHIV_TS2_LONDON);

		// Click removes this listener, so each Show should be paired with one Click.
		HardwareButtonService.AddListener (Click);
	}

	public void Click ()
	{
		// The listener is removed first so a later hardware press does not run Click again on the
		// hidden popup.
		HardwareButtonService.RemoveListener (Click);
		BtnPlay.SetActive (false);
		gameObject.SetActive (false);
		MonoBehaviourSingleton<MenuLogic>.Instance.SwitchMenu (MenuLogic.MENU_TYPE.M_MAIN);
		MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.ResetPeople ();
		// The tips are offered only when no character was won, so they do not compete with the
		// character popup opened below.
		if (prizeId == -1) {
			MonoBehaviourSingleton<MenuLogic>.Instance.MenuMain.TipMultiplayerLogic ();
		}
		if (prizeId == -1) {
			MonoBehaviourSingleton<MenuLogic>.Instance.MenuMain.TipChallengeLogic ();
		}
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap ();
		MonoBehaviourSingleton<SndManager>.Instance.PlayTheme (SndManager.THEME_TYPE.MENU);
		MonoBehaviourSingleton<SndManager>.Instance.ThemeSilence (SndManager.THEME_TYPE.GAMEPLAY);
		MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.FlashActive (false);

		// A prize from a tournament type other than PVP, MULTI or MACHINE is still unlocked, but
		// no popup announces it.
		if (prizeId != -1) {
			if (tournament.Type == Tournament.T_TYPE.PVP)
				MonoBehaviourSingleton<MenuLogic>.Instance.PopupCharacter.Show (prizeId,
				                                                                Localization.Get ("MENU_ACHV_WIN_PVP_CUP")
					.Replace ("[x]", Localization.Get (tournament.NameID)));
			else if (tournament.Type == Tournament.T_TYPE.MULTI)
				MonoBehaviourSingleton<MenuLogic>.Instance.PopupCharacter.Show (prizeId,
				                                                                Localization.Get ("MENU_WIN_MULTICUP"));
			else if (tournament.Type == Tournament.T_TYPE.MACHINE)
				MonoBehaviourSingleton<MenuLogic>.Instance.PopupCharacter.Show (prizeId,
				                                                                Localization.Get ("MENU_ACHV_WIN_CHALLENGE_MADE"));
		}
	}

	void LateUpdate ()
	{
		// Gives the B button the same effect as the hardware back listener.
		if (Input.GetButtonDown ("B")) {
			Click ();
        }
	}
}
