/*
 * Debug panel whose buttons change saved progress and switch test modes. The unlock handlers edit
 * tournament data in TournamentLogic or skin data in PersistenceData, then call Save so the change
 * is written. The static flags expose the play and challenge modes to other code, and refreshTxt
 * shows them on the two button labels. Awake makes the panel inactive, and only Show activates it
 * again, refreshing the labels as it does.
 */
using UnityEngine;

public class MenuDebug : MonoBehaviour
{
#region Singleton MonoBehaviour

	/// <summary>
	/// Static so other code can read the mode without a reference to this panel. PLAYSELF and
	/// PLAYSELF_LOWSCORE are never both true, and both false means normal play.
	/// </summary>
	public static bool	PLAYSELF = false;
	public static bool	PLAYSELF_LOWSCORE = false;
	public static bool	CHALLENGE_TIME = false;
	public UnityEngine.UI.Text TxtBtnPlayMode;
	public UnityEngine.UI.Text TxtBtnChallengeMode;

	/// <summary>
	/// Hides the panel at startup and clears the two play-self flags. CHALLENGE_TIME is left as it
	/// is.
	/// </summary>
	private void Awake() 
	{ 
		gameObject.SetActive (false);
		PLAYSELF = false;
		PLAYSELF_LOWSCORE = false;
	}
	#endregion

	#region Input Handlers

	public void ClickUnlockAllCharacters()
	{
		int lastCharacter = PersistenceData.Instance.SaveData.GetAllCharacters();
		// Entries below index 8 are not touched. With GetAllCharacters returning 12, entries 8
		// through 11 are set to 1.
		for (int i = 8; i < lastCharacter; i++)
			PersistenceData.Instance.SaveData.SkinTab[i] = 1;
		PersistenceData.Instance.Save();

	}

	public void ClickEnableRanking()
	{
		// The first three tournaments are fully unlocked and the fourth only half unlocked.
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[0].ForceUnLocked ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[1].ForceUnLocked ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[2].ForceUnLocked ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[3].ForceHalfUnLocked ();
		PersistenceData.Instance.Save();
	}
	public void ClickEnableChallenge()
	{
		// One step further than ClickEnableRanking: four full unlocks, a half unlock of the fifth,
		// and the challenge tip flag set.
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[0].ForceUnLocked ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[1].ForceUnLocked ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[2].ForceUnLocked ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[3].ForceUnLocked ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[4].ForceHalfUnLocked ();
		
		PersistenceData.Instance.SaveData.TipChallenge = true;
		PersistenceData.Instance.Save();
	}
	public void ClickEnableSeason1()
	{
		// Advances only the first tournament whose status is Started. That one is fully unlocked
		// and the next one, if there is one, is half unlocked. When none is started, only Save
		// runs.
		for (int i = 0; i < MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr.Count; i++)
		{
			if (MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[i].Status==(int)ETournStatus.Started)
			{
				MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[i].ForceUnLocked();
				if (i+1<MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr.Count)
					MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[i+1].ForceHalfUnLocked();
				break;
			}
		}
		
		PersistenceData.Instance.Save();
	}

	public void ClickEnableSeason2()
	{
		// Same advance as ClickEnableSeason1, applied to TourWeatherArr.
		for (int i = 0; i < MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourWeatherArr.Count; i++)
		{
			if (MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourWeatherArr[i].Status==(int)ETournStatus.Started)
			{
				MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourWeatherArr[i].ForceUnLocked();
				if (i+1<MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourWeatherArr.Count)
					MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourWeatherArr[i+1].ForceHalfUnLocked();
				break;
			}
		}
		
		PersistenceData.Instance.Save();
	}

	public void ClickEnableSeason3()
	{
		// Same advance, applied to TourUSAArr.
		for (int i = 0; i < MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourUSAArr.Count; i++)
		{
			if (MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourUSAArr[i].Status==(int)ETournStatus.Started)
			{
				MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourUSAArr[i].ForceUnLocked();
				if (i+1<MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourUSAArr.Count)
					MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourUSAArr[i+1].ForceHalfUnLocked();
				break;
			}
		}
		
		PersistenceData.Instance.Save();
	}

	public void ClickToggleNoAds()
	{
		PersistenceData.Instance.SaveData.Ads = !PersistenceData.Instance.SaveData.Ads;
		PersistenceData.Instance.Save ();
	}

	public void ClickEnableAllTour()
	{
		// Every tournament in all three lists gets a full unlock, with no half-unlocked step.
		for (int i = 0; i < MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr.Count; i++)
			MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourArr[i].ForceUnLocked();

		for (int i = 0; i < MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourWeatherArr.Count; i++)
			MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourWeatherArr[i].ForceUnLocked();

		for (int i = 0; i < MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourUSAArr.Count; i++)
			MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourUSAArr[i].ForceUnLocked();
		
		PersistenceData.Instance.Save();
	}

	public void ClickResetCloud()
	{
		MonoBehaviourSingleton<Cloud>.Instance.ResetCloud();
	}

	public void ClickChallenge()
	{
		// Turning quick challenge on also forces quick time on the saved challenge data. Turning
		// it off only clears the flag.
		if (CHALLENGE_TIME == true)
		{
			CHALLENGE_TIME = false;
		}
		else
		{
			CHALLENGE_TIME = true;

			PersistenceData.Instance.SaveData.ChallengeData.ForceQuickTime();
		}
		refreshTxt();
	}
	
	public void ClickPlayMode()
	{
		// Cycles Normal, then Self, then Self Low, then back to Normal. GameLogic.PlaySelf is true
		// in both self modes and false only in Normal.
		if (PLAYSELF == false && PLAYSELF_LOWSCORE == false)
		{
			PLAYSELF = true;
			PLAYSELF_LOWSCORE = false;
			MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.PlaySelf = true;
		}
		else if (PLAYSELF == true)
		{
			PLAYSELF = false;
			PLAYSELF_LOWSCORE = true;
			MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.PlaySelf = true;
		}
		else if (PLAYSELF_LOWSCORE == true)
		{
			PLAYSELF = false;
			PLAYSELF_LOWSCORE = false;
			MonoBehaviourSingleton<MenuLogic>.Instance.GameLogic.PlaySelf = false;
		}
		
		refreshTxt();
	}
	#endregion

	/// <summary>
	/// Activation depends on canBeAvailable. When it returns false, the panel stays hidden and the
	/// labels are not refreshed.
	/// </summary>
	public void Show()
	{
		if (canBeAvailable())
		{
			gameObject.SetActive (true);
			refreshTxt();
		}
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}

	private void refreshTxt()
	{
		if (PLAYSELF == false && PLAYSELF_LOWSCORE == false)
		{
			TxtBtnPlayMode.text = "PlayMode: Normal";
		}
		else if (PLAYSELF_LOWSCORE == true)
		{
			TxtBtnPlayMode.text = "PlayMode: Self Low";
		}
		else if (PLAYSELF == true)
		{
			TxtBtnPlayMode.text = "PlayMode: Self";
		}

		if (CHALLENGE_TIME == false)
		{
			TxtBtnChallengeMode.text = "Challenge: Normal";
		}
		else
		{
			TxtBtnChallengeMode.text = "Challenge: Quick";
		}
	}

	bool canBeAvailable()
	{
		return false;
	}
}
