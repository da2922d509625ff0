/*
 * Syncs the save with a single Google Play saved-games snapshot. InitAndroidCoud subscribes to
 * conflict and load events once and requests the snapshot, and a successful load is split into
 * four sections and merged into the save. WriteData serialises all sections into one '+'-joined
 * string and creates a new snapshot, with at most one save in flight as tracked by inAndroidSave.
 * DisableAndroidCloud removes the subscriptions and runs on destroy and on pause. ReadData and the
 * iCloud handlers have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System;

public class Cloud : MonoBehaviourSingleton<Cloud>
{
	private string KEY_CHARACTER = "OTT_Character";
	private string KEY_TOURNAMENT = "OTT_Tournament";
	private string KEY_CHALLENGE = "OTT_Challenge";
    private string KEY_UPSIGHT = "OTT_UPSIGHT";

	public enum CLOUD_KEY
	{
		C_CHARACTER,
		C_TOURNAMENT,
		C_CHALLENGE,
		C_UPSIGHT,
	}

	private string ANDROID_SAVE_NAME = "OTT_CloudSave";

	private bool isInit;

	private Texture2D Screenshot;

	private bool inAndroidSave;

	public void StartManually()
	{
	}

	public void FakeCloud()
	{
	}

	public void InitAndroidCoud()
	{
		Debug.Log(" ANDROID CLOUD  INIT START");
		// isInit keeps the handlers from being added twice, and it gates WriteData and ResetCloud.
		if (!isInit)
		{
			isInit = true;

			GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
			GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
			GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(ANDROID_SAVE_NAME);
		}
	}


	private void OnDestroy()
	{
		DisableAndroidCloud();
	}

	public void DisableAndroidCloud()
	{
		Debug.Log(" ANDROID CLOUD  DisableAndroidCloud");
		if (isInit)
		{
			isInit = false;

			GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
			GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		}

		if (inAndroidSave)
		{
			inAndroidSave = false;
			GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		}
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			DisableAndroidCloud();
			// Pausing also drops the connection and leaves isInit false, so WriteData does nothing
			// until InitAndroidCoud runs again.
			GooglePlayConnection.Instance.Disconnect();
		}
	}

	private void MakeScreenshotAndSaveGameData()
	{
		if (!GooglePlayConnection.CheckState())
		{
			return;
		}

		// A save requested while another is in flight is skipped, not queued.
		if (isInit && !inAndroidSave)
		{
			Debug.Log(" ANDROID CLOUD SaveGameData ");

			if (Screenshot == null)
			{
				Screenshot = UnityEngine.Resources.Load<Texture2D>("SAVE_ICON");
			}


			string desc = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");

			string data = CreateAndroidSaveData();
			long progressValue = 1;

			// The result handler is attached for each save and detaches itself in
			// ActionGameSaveResult.
			GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
			inAndroidSave = true;

			GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(ANDROID_SAVE_NAME, desc, Screenshot, data, progressValue);
		}
	}

	private string CreateAndroidSaveData()
	{
		DevLog.Log("ANDROID CLOUD CreateAndroidSaveData");

		// The layout is character+tournament+challenge+upsight. The challenge section stays empty
		// until ChallengeData.First is set, which leaves two adjacent '+'. Example: skins 3, 5,
		// then −1 give '3,5,'.
		string writeData = string.Empty;

		writeData += CreateStringSaveData(CLOUD_KEY.C_CHARACTER);
		writeData += "+";
		writeData += CreateStringSaveData(CLOUD_KEY.C_TOURNAMENT);
		writeData += "+";
		if (PersistenceData.Instance.SaveData.ChallengeData.First)
		{
			writeData += CreateStringSaveData(CLOUD_KEY.C_CHALLENGE);
		}

        writeData += "+";
        writeData += CreateStringSaveData(CLOUD_KEY.C_UPSIGHT);

        DevLog.Log("ANDROID CLOUD CreateAndroidSaveData WriteData: " + writeData);
		return writeData;
	}

	private void ParseAndroidSaveData(string datachunk)
	{
        Debug.Log("ANDROID CLOUD  ParseAndroidSaveData :: " + datachunk);

        string[] types = datachunk.Split('+');

		// Fewer than four sections merges nothing, as with the single empty section of a
		// ResetCloud snapshot. Extra sections are ignored.
		if (types.Length < 4){
			return;
		}
		PersistenceData.Instance.SaveData.MergeCloudCharacters(types[0]);
		PersistenceData.Instance.SaveData.MergeCloudTournaments(types[1]);
		PersistenceData.Instance.SaveData.MergeCloudChallenge(types[2]);
        PersistenceData.Instance.SaveData.MergeUpsight(types[3]);
        PersistenceData.Instance.Save();
		MonoBehaviourSingleton<MenuLogic>.Instance.MenuMain.RefreshMainMenu();
	}


	/// <summary>
	/// Clears the in-flight flag so the next WriteData can start a save. Nothing changes when the
	/// connection check fails.
	/// </summary>
	private void ActionGameSaveResult(GP_SpanshotLoadResult result)
	{
		if (!GooglePlayConnection.CheckState())
		{
			return;
		}

		Debug.Log("ANDROID CLOUD  ActionGameSaveResult: " + result.Message);
		inAndroidSave = false;
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
	}

	private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
	{
		if (!GooglePlayConnection.CheckState())
		{
			return;
		}

		Debug.Log(" ANDROID CLOUD  ActionGameSaveLoaded: " + result.Message);
		if (result.IsSucceeded)
		{
			ParseAndroidSaveData(result.Snapshot.stringData);
		}
	}

	private void ActionConflict(GP_SnapshotConflict result)
	{
		if (!GooglePlayConnection.CheckState())
		{
			return;
		}

		Debug.Log(" ANDROID CLOUD  Conflict Detected: ");
		GP_Snapshot local = result.Snapshot;
		GP_Snapshot remote = result.ConflictingSnapshot;

		GP_Snapshot resolved = local;
		// The snapshot with the later LastModifiedTimestamp wins, and on a tie the local one is
		// kept.
		if (local.meta.LastModifiedTimestamp < remote.meta.LastModifiedTimestamp)
		{
			resolved = remote;
		}

		result.Resolve(resolved);
	}



	//==============        IOS Cloud =================


	public void ReadData(CLOUD_KEY type)
	{
	}

	private void OnCloudDataReceivedAction(iCloudData data)
	{
	}

	private void HandleOnStoreDidChangeExternally(List<iCloudData> changedData)
	{
	}

	/// <summary>
	/// The type argument is not used, so every call writes all four sections.
	/// </summary>
	public void WriteData(CLOUD_KEY type)
	{
		if (!isInit)
		{
			return;
		}
		// Nothing is synced until SaveData.Terms is set.
		if (!PersistenceData.Instance.SaveData.Terms)
		{
			return;
		}

		if (!GooglePlayConnection.CheckState())
		{
			return;
		}

		Debug.Log("ANDROID CLOUD MakeScreenshotAndSaveGameData");
		MakeScreenshotAndSaveGameData();
	}

	public void ResetCloud()
	{
		if (!isInit)
		{
			return;
		}

		Debug.Log(" ANDROID CLOUD ResetCloud ");
		if (Screenshot == null)
		{
			Screenshot = UnityEngine.Resources.Load<Texture2D>("SAVE_ICON");
		}

		string desc = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
		// Overwrites the cloud snapshot with empty data. Unlike MakeScreenshotAndSaveGameData, it
		// checks neither the connection nor a save already in flight.
		string data = string.Empty;
		long progressValue = 1;

		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		inAndroidSave = true;
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(ANDROID_SAVE_NAME, desc, Screenshot, data, progressValue);
	}


	private string CreateStringSaveData(CLOUD_KEY type)
	{
		if (type == CLOUD_KEY.C_CHARACTER)
		{
			string saveData = string.Empty;
			int[] skins = PersistenceData.Instance.SaveData.SkinTab;
			for (int i = 0; i < skins.Length; ++i)
			{
                // −1 ends the skin list, and entries after it are not written.
                if (skins [i] == -1) {
                    break;
                }
				saveData += skins[i].ToString() + ",";
			}
			DevLog.Log("WriteData DDDDDDDDDDD KEY_CHARACTER            WriteData: " + saveData);
			return saveData;
		}
		else if (type == CLOUD_KEY.C_TOURNAMENT)
		{
			string saveData = string.Empty;
			List<Tournament> state = PersistenceData.Instance.SaveData.TournamentsData.TourArr;
			for (int i = 0; i < state.Count; ++i)
			{
				// Statuses of the main, weather and USA lists are joined in that order with no
				// marker between lists, so the lists are told apart only by position.
				saveData += state[i].Status.ToString() + ",";
			}
            state = PersistenceData.Instance.SaveData.TournamentsData.TourWeatherArr;
            for (int i = 0; i < state.Count; ++i)
            {
                saveData += state[i].Status.ToString() + ",";
            }
            state = PersistenceData.Instance.SaveData.TournamentsData.TourUSAArr;
            for (int i = 0; i < state.Count; ++i)
            {
                saveData += state[i].Status.ToString() + ",";
            }
			DevLog.Log("WriteData DDDDDDDDDDD KEY_TOURNAMENT            WriteData: " + saveData);
			return saveData;
		}
		else if (type == CLOUD_KEY.C_CHALLENGE)
		{
			string saveData = string.Empty;
			// Times are stored as whole seconds from the moment of writing, truncated toward zero
			// and negative once passed. Example: timeToNext 90.7 s ahead is written as 90. Five
			// ';'-ended fields are followed by '^' and the machine-tournament statuses.
			saveData += (int)(PersistenceData.Instance.SaveData.ChallengeData.timeToFinished - DateTime.Now).TotalSeconds + ";";
			saveData += (int)(PersistenceData.Instance.SaveData.ChallengeData.timeToNext - DateTime.Now).TotalSeconds + ";";
			saveData += (int)(PersistenceData.Instance.SaveData.ChallengeData.refillBallStemp - DateTime.Now).TotalSeconds + ";";
			saveData += PersistenceData.Instance.SaveData.ChallengeData.DayOfYearBalls + ";";
			saveData += PersistenceData.Instance.SaveData.ChallengeData.Balls + "^";
			List<Tournament> state = PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr;
			for (int i = 0; i < state.Count; ++i)
			{
				saveData += state[i].Status.ToString() + ",";
			}

			DevLog.Log("WriteData DDDDDDDDDDD KEY_CHALLENGE            WriteData: " + saveData);
			return saveData;
		}
        else if (type == CLOUD_KEY.C_UPSIGHT)
        {
            // Two leading fields that SaveData.MergeUpsight reads and does not use.
            string saveData = "0;0;";
            // After the two placeholders come PlayMRanked, PlayMTournament, RateUs, the S2 flag as
            // 1 or 0, the skin^shirt^shorts indices as one field, and the S3 flag: eight ';'-ended
            // fields in all.
            saveData += PersistenceData.Instance.SaveData.PlayMRanked + ";";
            saveData += PersistenceData.Instance.SaveData.PlayMTournament + ";";
            saveData += PersistenceData.Instance.SaveData.RateUs + ";";
            if (PersistenceData.Instance.SaveData.QuestionS2) {
                saveData += "1;";
            } else {
                saveData += "0;";
            }
            saveData += PersistenceData.Instance.SaveData.SkinIndex + "^";
            saveData += PersistenceData.Instance.SaveData.ShirtIndex + "^";
            saveData += PersistenceData.Instance.SaveData.ShortsIndex + ";";
            if (PersistenceData.Instance.SaveData.QuestionS3) {
                saveData += "1;";
            } else {
                saveData += "0;";
            }
			DevLog.Log("WriteData DDDDDDDDDDD KEY_UPSIGHT            WriteData: " + saveData);
            return saveData;
        }
        // Reached only for a value outside the four defined keys.
        Debug.LogError("CreateStringSaveData: UNKNOWN CLOUD_KEY");
		return null;
	}
}
