/*
 * Owns the tournaments data and the opponent assets. Awake fixes the endless and multiplayer
 * player values and takes TournamentsData from the saved data. It initializes the data at once,
 * or, when LoadWWW is set, only after a coroutine has downloaded a config into WWWData. Prepare
 * always runs in Awake, before that download finishes. The other methods read or advance
 * tournament status across TourArr, TourWeatherArr and TourUSAArr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TournamentLogic : MonoBehaviourSingleton<TournamentLogic>
{
    [System.NonSerialized]
    public TournamentsData Data;
    public bool LoadWWW;

    public PlayerData PlayerEndless;
    public PlayerData PlayerMulti;

    /// <summary>
    /// Machines is indexed by Tournament.PlayerArr entries in Tournament.ChangeMachines.
    /// </summary>
    public List<PlayerData> Players = new List<PlayerData>();
    public List<MachineData> Machines = new List<MachineData>();

    public string WWWData = string.Empty;

    //-------------------------------------------//

    void Awake()
    {
        // These values overwrite whatever the assets hold, on every Awake.
        this.PlayerEndless.Score = 0f;
        this.PlayerEndless.BallSpeed = new Vector2(11, 12);
        this.PlayerEndless.RectScale = 1.8f;

        this.PlayerMulti.Score = 0f;
        this.PlayerMulti.BallSpeed = new Vector2(7, 8);
        this.PlayerMulti.RectScale = 2.5f;

        if (!this.LoadWWW)
        {
            // Without the download, Init runs only when Data was not already set.
            if (this.Data == null)
            {
                this.Data = PersistenceData.Instance.SaveData.TournamentsData;
                this.Data.Init();
            }
        }
        else
        {
            // The coroutine runs up to its first yield here and resumes in a later frame. So Data
            // is assigned right after this line, and Init runs only once the download completes.
            base.StartCoroutine(this.loadConfig());
            this.Data = PersistenceData.Instance.SaveData.TournamentsData;
        }

        this.Data.Prepare();
    }

    //------------------------------------------------//

    public void UnlockNextTournament(Tournament tourCurr)
    {
        // Machine tournaments never unlock a successor.
        if (tourCurr.Type == Tournament.T_TYPE.MACHINE)
        {
            return;
        }

        if (WeatherManager.IsWeather(tourCurr.Id))
        {
            // Weather tournaments are indexed by id minus 200 and USA ones by id minus 300. E.g.
            // id 203 maps to index 3 and unlocks index 4 if it exists and is still NoAvailable.
            // Other ids index TourArr directly.
            int index = tourCurr.Id - 200;
            // Count - 1 > index means a next entry exists, so the last tournament of a list
            // unlocks nothing.
            if (this.Data.TourWeatherArr.Count - 1 > index)
            {
                if (this.Data.TourWeatherArr[index + 1].Status == (int)ETournStatus.NoAvailable)
                {
                    this.Data.TourWeatherArr[index + 1].Status = (int)ETournStatus.Started;
                }
            }
        }
        else if (WeatherManager.IsUSA(tourCurr.Id))
        {
            int index = tourCurr.Id - 300;
            if (this.Data.TourUSAArr.Count - 1 > index)
            {
                if (this.Data.TourUSAArr[index + 1].Status == (int)ETournStatus.NoAvailable)
                {
                    this.Data.TourUSAArr[index + 1].Status = (int)ETournStatus.Started;
                }
            }
        }
        else
        {
            if (this.Data.TourArr.Count - 1 > tourCurr.Id)
            {
                if (this.Data.TourArr[tourCurr.Id + 1].Status == (int)ETournStatus.NoAvailable)
                {
                    this.Data.TourArr[tourCurr.Id + 1].Status = (int)ETournStatus.Started;
                }
            }
        }
    }

    public bool GetUnlockTournametsToChallange()
    {
        // True when any single list has at least CHALLENGE_TOUR_LIMIT tournaments that are not
        // NoAvailable; counts are not added across lists.
        int countToChallange = 0;
        for (int i = 0; i != this.Data.TourArr.Count; ++i)
        {
            if (this.Data.TourArr[i].Status != (int)ETournStatus.NoAvailable)
            {
                countToChallange++;
            }
        }
        if (countToChallange >= Declaration.CHALLENGE_TOUR_LIMIT)
        {
            return true;
        }

        int countToChallangeWeather = 0;
        for (int i = 0; i != this.Data.TourWeatherArr.Count; ++i)
        {
            if (this.Data.TourWeatherArr[i].Status != (int)ETournStatus.NoAvailable)
            {
                countToChallangeWeather++;
            }
        }
        if (countToChallangeWeather >= Declaration.CHALLENGE_TOUR_LIMIT)
        {
            return true;
        }

        int countToChallangeUSA = 0;
        for (int i = 0; i != this.Data.TourUSAArr.Count; ++i)
        {
            if (this.Data.TourUSAArr[i].Status != (int)ETournStatus.NoAvailable)
            {
                countToChallangeUSA++;
            }
        }
        if (countToChallangeUSA >= Declaration.CHALLENGE_TOUR_LIMIT)
        {
            return true;
        }
        return false;
    }

    public int GetUnlockTournamets(int season)
    {
        // Season 1 counts TourArr only, 2 TourWeatherArr only and 3 TourUSAArr only. Any other
        // value adds all three, e.g. 2, 1 and 0 unlocked give 3.
        int count = 0;
        for (int i = 0; i != this.Data.TourArr.Count; ++i)
        {
            if (this.Data.TourArr[i].Status != (int)ETournStatus.NoAvailable)
            {
                count++;
            }
        }

        if (season == 1) return count;
        if (season == 2) count = 0;

        for (int i = 0; i != this.Data.TourWeatherArr.Count; ++i)
        {
            if (this.Data.TourWeatherArr[i].Status != (int)ETournStatus.NoAvailable)
            {
                count++;
            }
        }

        if (season == 2) return count;
        if (season == 3) count = 0;

        for (int i = 0; i != this.Data.TourUSAArr.Count; ++i)
        {
            if (this.Data.TourUSAArr[i].Status != (int)ETournStatus.NoAvailable)
            {
                count++;
            }
        }

        if (season == 3) return count;
        return count;
    }

    public int GetUnlockTournametsRanking()
    {
        // Counts Won tournaments over all three lists together.
        int count = 0;
        for (int i = 0; i != this.Data.TourArr.Count; ++i)
        {
            if (this.Data.TourArr[i].Status == (int)ETournStatus.Won)
            {
                count++;
            }
        }

        for (int i = 0; i != this.Data.TourWeatherArr.Count; ++i)
        {
            if (this.Data.TourWeatherArr[i].Status == (int)ETournStatus.Won)
            {
                count++;
            }
        }

        for (int i = 0; i != this.Data.TourUSAArr.Count; ++i)
        {
            if (this.Data.TourUSAArr[i].Status == (int)ETournStatus.Won)
            {
                count++;
            }
        }

        return count;
    }

    private IEnumerator loadConfig()
    {
        WWW www = new WWW("https://tennis-games.example/tennis/init.xml");
        // Waits for the request to finish before storing its text and running Init, then disposes
        // of the request.
        yield return www;

        this.WWWData = www.text;
        this.Data.Init();
        www.Dispose();
        www = null;
    }
}
