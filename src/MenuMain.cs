using UnityEngine;

/// <summary>
/// Main screen: its buttons lead to the other screens and the shop. It asks for a rating once per
/// start until the player answers, shows the challenge and multiplayer tips once they unlock (when
/// PopupWon or PopupCharacter closes), and keeps the challenge badge current.
/// </summary>
public class MenuMain : MenuBase
{
	private bool rateUsAsked = false;
	private float notifyTime;

	public override void Open()
	{
		base.Open();
		RefreshMainMenu();

		// RateUs 0 = never answered, 10 = later; 1 and -1 are final answers.
		int rateUs = PersistenceData.Instance.SaveData.RateUs;
		if (!rateUsAsked && (rateUs == 0 || rateUs == 10))
		{
			rateUsAsked = true;
			// PopupRateUs.Show neither moves nor activates the popup.
			MenuLogic.PopupRateUs.gameObject.SetActive(true);
			MenuLogic.PopupRateUs.transform.localPosition = Vector3.zero;
			MenuLogic.PopupRateUs.Show();
		}
	}

	public override void Close()
	{
		base.Close();
		// The tips belong to this screen; each one is shown once, so leaving drops it.
		MenuLogic.TipChallenge.Close(true);
		MenuLogic.TipMultiplayer.Close();
	}

	public override void Update()
	{
		// The challenge badge depends on timers, so it is checked again every second (the challenge
		// tip turns it off while shown).
		if (Time.realtimeSinceStartup > notifyTime && !MenuLogic.TipChallenge.gameObject.activeSelf)
		{
			notifyTime = Time.realtimeSinceStartup + 1f;
			MenuLogic.MenuChallenge.UpdateNotify();
		}
	}

	/// <summary>
	/// Redraws what the save drives (after a cloud merge too): the player's look and the challenge
	/// badge.
	/// </summary>
	public void RefreshMainMenu()
	{
		MonoBehaviourSingleton<PlayerPreview>.Instance.RefreshAll();
		MenuLogic.MenuChallenge.UpdateNotify();
	}

	/// <summary>
	/// The challenge tip comes first; its Close calls this again, which then passes on to the
	/// multiplayer tip.
	/// </summary>
	public void TipChallengeLogic()
	{
		if (!IsActive || MenuLogic.TipMultiplayer.gameObject.activeSelf)
			return;

		if (!PersistenceData.Instance.SaveData.TipChallenge && MonoBehaviourSingleton<TournamentLogic>.Instance.GetUnlockTournametsToChallange())
		{
			PersistenceData.Instance.SaveData.TipChallenge = true;
			PersistenceData.Instance.Save();
			MenuLogic.TipChallenge.Show();
			return;
		}
		TipMultiplayerLogic();
	}

	public void TipMultiplayerLogic()
	{
		if (!IsActive || MenuLogic.TipChallenge.gameObject.activeSelf)
			return;

		// Multiplayer unlocks with the challenges (the cloud merge sets both flags together).
		if (!PersistenceData.Instance.SaveData.TipMultiplayer && MonoBehaviourSingleton<TournamentLogic>.Instance.GetUnlockTournametsToChallange())
		{
			// The challenge tip goes first and chains to this one when closed.
			if (!PersistenceData.Instance.SaveData.TipChallenge)
				return;

			PersistenceData.Instance.SaveData.TipMultiplayer = true;
			PersistenceData.Instance.Save();
			MenuLogic.TipMultiplayer.Show();
		}
	}

	public void ClickTournaments()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_TOURNAMENT);
	}

	public void ClickMultiplayer()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_MULTIPLAYER);
	}

	public void ClickChallenge()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_CHALLENGE);
	}

	public void ClickCharacter()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_CHARACTER);
	}

	public void ClickSettings()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_SETTINGS);
	}

	public void ClickShop()
	{
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.PopupPromo.Show();
	}
}
