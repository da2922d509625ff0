/*
 * Holds one player's saved state: settings, tip flags, counters, owned costumes, purchases, and
 * nested challenge, tournament and push data. Costume ownership lives in SkinTab, where 1 means
 * unlocked, 0 means locked and -1 marks the end of the usable range. The constructor seeds that
 * table, and the unlock, count and cloud-merge methods read or write it. The Merge methods parse
 * comma-, semicolon- or caret-separated strings and fold them into local state, keeping local
 * unlocks and wins that the cloud would lower. UnlockCharacter saves at once through
 * PersistenceData.Instance, so a merge that grants index 19 also triggers a save.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable()]
public class SaveData : ISerializable
{
    public float Version = 0.3f;
    public bool Terms = false;
    public bool Sfx = true;
    public bool Music = true;
    public bool Voice = true;
    public bool iCloudFresh = false;
    public int LastMenuTour;
    public bool First_S3 = false;

    public bool QuestionS2 = false;
    public bool QuestionS3 = false;
    public bool NotifyS2 = false;


    //===========Facebook
    public bool FBTopScore = false;
    public bool FBDisclaimer = false;
    public bool FBOpenReward = false;
    public bool WP_Fog = false;
    public bool WP_Rain = false;
    public bool WP_Storm = false;
    public bool NotifyFBChallenge = false;
    /// <summary>
    /// Defaults to the moment of creation; CheckWinFBOpen compares it with this week's Monday
    /// start.
    /// </summary>
    public DateTime FBTopScoreDate = DateTime.Now;
    //===========Facebook

    //===========Rate Us
    public int RateUs = 0;
    public int PerfectAll = 0;
    public int PerfectAllStorm = 0;
    //===========Rate Us

    //========Sponsors=======
    public bool TutorialDone = false;
    //========Sponsors=======



    //===========Hot offer
    public int UserHotOfferPlays = 0;
    public int UserRateusPlays = 0;
    public int UserRateusShown = 0;
    public int RateUsSessions = 0;
    public bool multiUnlockInvite = false;

    public int ShortsIndex = 6;

    //=========Tips=================
    public bool TipRanking = false;
    public bool TipChallenge = false;
    public bool TipNewSeason = false;
    public bool TipMultiplayer = false;
    //=========Tips=================

    //===========Counter
    public AdsCounter AdsCounter = new AdsCounter();
    //===========Counter

    public int SkinIndex = 6;
    public int ShirtIndex = 6;
    public ChallengeData ChallengeData = new ChallengeData();
    public TournamentsData TournamentsData = new TournamentsData();
    public PlayerStats PlayerStats = new PlayerStats();

    /// <summary>
    /// One slot per look: 1 is unlocked, 0 is locked, and -1 ends the range. Index 19 goes with the
    /// ad-free state, and index 21 gates the Facebook reward check.
    /// </summary>
    public int[] SkinTab = new int[209];

    public bool Ads = true;
    public string Name = "Player";
    /// <summary>
    /// Product IDs of registered purchases, kept free of duplicates by RegisterIAP.
    /// </summary>
    public List<string> PurchasedHash = new List<string>();

    public int PlayMRanked = 0;
    public int PlayMTournament = 0;
    public int PlayMultiTour = 0;
    public int PlayMultiFriendly = 0;

    public int WinMultiTour = 0;

    public int EndlessScore = 0;

    //LANGUAGE
    public bool Language = false;
    public int LanguageIndex = 0;

    //PUSH
    public PushNotificationData PushData = new PushNotificationData();
    /// <summary>
    /// Slots 0 to 7 start unlocked and 8 to 207 start locked. Only the last slot, 208, holds the -1
    /// end marker that GetAllCharacters, GetLockCostume and MergeCloudCharacters stop at.
    /// </summary>
    public SaveData()
    {
        

        for (int i = 0; i < SkinTab.Length; i++)
        {
            SkinTab[i] = 0;
        }

        for (int i = 0; i < 8; i++)
        {
            SkinTab[i] = 1;
        }

        for (int i = 208; i < SkinTab.Length; i++)
        {
            SkinTab[i] = -1;
        }
    }

    public SaveData(SerializationInfo info, StreamingContext context)
    {
    }

    /// <summary>
    /// Ads being false means the ad-free state is owned, so the result is the inverse of the field.
    /// </summary>
    public bool AreAdsUnlocked()
    {
        return !Ads;
    }
    /// <summary>
    /// Besides clearing Ads, unlocks costume 19 without equipping it; UnlockCharacter then saves.
    /// </summary>
    public void UnlockAds(bool fromRestore = false)
    {
        Ads = false;
        UnlockCharacter(19, false, fromRestore);
    }

    /// <summary>
    /// Marks slot id as unlocked and, when change is true, equips it as skin, shirt and shorts
    /// together, then saves at once. An id outside 0 to 208 throws IndexOutOfRangeException before
    /// anything is saved.
    /// </summary>
    public void UnlockCharacter(int id, bool change = false, bool fromRestore = false)
    {
        SkinTab[id] = 1;

        if (change)
        {
            SkinIndex = id;
            ShirtIndex = id;
            ShortsIndex = id;
        }

        PersistenceData.Instance.Save();

    }

    /// <summary>
    /// Only a value of exactly 1 counts; both 0 and the -1 end marker read as locked.
    /// </summary>
    public bool IsUnlocked(int id)
    {
        return SkinTab[id] == 1;
    }
    #region GetUnlockLooks
    /// <summary>
    /// Scans every slot, including the default looks 0 to 7, so a fresh save returns eight entries.
    /// </summary>
    public List<int> GetUnlockLooks()
    {
        List<int> Looks = new List<int>();

        
        for (int i = 0; i < SkinTab.Length; i++)
        {
            if (SkinTab[i] == 1)
            {
                Looks.Add(i);
            }
        }

        return Looks;
    }
    /// <summary>
    /// Runs the same scan as GetUnlockLooks but starts at 8, leaving out the default looks; a fresh
    /// save returns an empty list.
    /// </summary>
    public List<int> GetUnlockCostume()
    {
        List<int> Costumes = new List<int>();

        for (int i = 8; i < SkinTab.Length; i++)
        {
            if (SkinTab[i] == 1)
            {
                Costumes.Add(i);
            }
        }

        return Costumes;
    }

    /// <summary>
    /// Returns the index of the first -1 slot from 8 on, which is 208 with the constructor's table,
    /// and 0 if no marker is found. MergeUpsight uses it as the upper bound for equipped looks.
    /// </summary>
    public int GetAllCharacters()
    {
        for (int i = 8; i < SkinTab.Length; i++)
        {
            if (SkinTab[i] == -1)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Lists locked slots 78 to 87 only; unlocked slots are left out.
    /// </summary>
    public List<int> GetFreeMulti()
    {
        List<int> Costumes = new List<int>();

        for (int i = 78; i < 88; i++)
        {
            if (SkinTab[i] == 0)
            {
                Costumes.Add(i);
            }
        }

        return Costumes;
    }

    #endregion

    #region GetUnlockAmount
    
    /// <summary>
    /// Counts unlocked slots in one band: type 1 covers 8 to 37, type 2 covers 38 to 57, type 3
    /// covers 58 to 87, and 0 or any other value covers 8 to the end. For example, with slots 10
    /// and 40 unlocked, type 1 gives 1 and type 0 gives 2.
    /// </summary>
    public int GetAmountUnlockCharacters(int type)
    {
        int amount = 0;

        int start = 8;
        int end = SkinTab.Length;

        if(type == 0)
        {
            start = 8;
            end = SkinTab.Length;
        }
        else if(type == 1) { start = 8; end = 38; }
        else if (type == 2) { start = 38; end = 58; }
        else if (type == 3) { start = 58; end = 88; }

        for (int i = start; i < end; i++)
        {
            if (SkinTab[i] == 1)
            {
                amount++;
            }
        }

        return amount;
    }

    /// <summary>
    /// Collects locked slots from 8 up to the first -1 marker, skipping 19, the slot that UnlockAds
    /// grants.
    /// </summary>
    public List<int> GetLockCostume()
    {
        List<int> Costumes = new List<int>();

        for (int i = 8; i < SkinTab.Length; i++)
        {
            if (SkinTab[i] == -1)
            {
                break;
            }
            if(i == 19)
            {
                continue;
            }

            if (SkinTab[i] == 0)
            {
                Costumes.Add(i);
            }
        }
        
        return Costumes;
    }

    /// <summary>
    /// Gives the same count as GetAmountUnlockCharacters(0); the -1 marker is not 1, so it is never
    /// counted.
    /// </summary>
    public int GetUnlockCharacterAmount()
    {
        int unlocked = 0;

        for (int i = 8; i < SkinTab.Length; i++)
        {
            if (SkinTab[i] == 1)
            {
                unlocked++;
            }
        }

        return unlocked;
    }

    /// <summary>
    /// Performs the same search as GetAllCharacters: the first -1 slot at or after 8, or 0 if there
    /// is none.
    /// </summary>
    public int GetAllCharacterAmount()
    {
        for (int i = 8; i < SkinTab.Length; i++)
        {
            if (SkinTab[i] == -1)
            {
                return i;
            }
        }
        return 0;
    }
    #endregion

    #region FacebookFBWin
    /// <summary>
    /// Returns false once FBOpenReward is set. Otherwise it returns true only when a Facebook top
    /// score exists, its date is no later than this week's Monday start from GetMondayDate, and
    /// costume 21 is still locked. A top score dated after this Monday therefore waits until the
    /// following Monday.
    /// </summary>
    public bool CheckWinFBOpen()
    {
        if (FBOpenReward)
        {
            return false;
        }

        bool canWin = false;
        if (FBTopScore && FBTopScoreDate <= GetMondayDate() && !IsUnlocked(21))
        {
            canWin = true;
        }
        return canWin;
    }
    public DateTime GetMondayDate()
    {
        // Maps the current local weekday to days since Monday, so Monday gives 0 and Sunday gives
        // 6, unlike DayOfWeek, where Sunday is 0.
        int daysSinceMonday = 0;
        if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
        {
            daysSinceMonday = 0;
        }
        else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
        {
            daysSinceMonday = 1;
        }
        else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
        {
            daysSinceMonday = 2;
        }
        else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
        {
            daysSinceMonday = 3;
        }
        else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
        {
            daysSinceMonday = 4;
        }
        else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
        {
            daysSinceMonday = 5;
        }
        else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
        {
            daysSinceMonday = 6;
        }

        // Local time throughout. Example on Wednesday 10:00: 36000 + 2*86400 = 208800 seconds back,
        // giving Monday 00:00:03.
        float secondsSinceMonday = (float)(DateTime.Now - DateTime.Today).TotalSeconds + daysSinceMonday * (24 * 60 * 60);
        return DateTime.Now.AddSeconds(-secondsSinceMonday + 3);
    }
    #endregion

    #region CloudSave
    /// <summary>
    /// Expects a comma list with one value per slot, in SkinTab order. Values only raise slots to
    /// 1: a cloud 0 never relocks a local unlock, and unparsable entries are skipped. The loop
    /// stops at the shorter of the two lengths or at the local -1 marker. An empty string changes
    /// nothing.
    /// </summary>
    public void MergeCloudCharacters(string data)
    {
        DevLog.Log("ReadData DDDDDDDDDDD             MergeCloudCharacters: " + data);
        if (data.Length == 0)
        {
            return;
        }
        string[] array = data.Split(',');
        for (int i = 0; ((i < SkinTab.Length) && (i < array.Length)); i++)
        {
            if (SkinTab[i] == -1)
            {
                break;
            }
            int num;
            if ((int.TryParse(array[i], out num) && (num == 1)))
            {
                SkinTab[i] = 1;
            }
        }

        // If the ad-free costume is owned after merging, the ad-free state is applied as well,
        // which also saves through UnlockCharacter.
        if (SkinTab[19] == 1)
        {
            UnlockAds(false);
        }
    }

    /// <summary>
    /// Expects comma-separated statuses: entries 0 to 11 map to TourArr, 12 to 23 to
    /// TourWeatherArr, and 24 to 35 to TourUSAArr, each shifted to start at 0. Later entries are
    /// ignored. Unparsable and NoAvailable entries leave local state unchanged.
    /// </summary>
    public void MergeCloudTournaments(string data)
    {
        DevLog.Log("ReadData DDDDDDDDDDD             MergeCloudTournaments: " + data);
        if (data.Length == 0)
        {
            return;
        }
        string[] statuses = data.Split(',');

        #region setup data
        int index = 0;
        int indexSmall = 0;
        // index and indexSmall always move together, so indexSmall equals index; the subtractions
        // below turn, for example, entry 14 into weather tournament 2.
        for (; index < statuses.Length; ++index, ++indexSmall)
        {
            int status;
            if (int.TryParse(statuses[index], out status) && status != (int)ETournStatus.NoAvailable)
            {
                // TierLeague
                if (index <= 11)
                {
                    // A locally won tournament is never downgraded by a cloud status, and continue
                    // still advances both counters. A cloud win also marks the prize as taken and
                    // unlocks the prize costume.
                    if (TournamentsData.TourArr[indexSmall].Status == (int)ETournStatus.Won && status != (int)ETournStatus.Won)
                    {
                        continue;
                    }
                    TournamentsData.TourArr[indexSmall].Status = status;
                    if (status == (int)ETournStatus.Won)
                    {
                        TournamentsData.TourArr[indexSmall].TakePrize = true;
                        SkinTab[TournamentsData.TourArr[indexSmall].IdPrize] = 1;
                    }
                }
                // Weather
                else if (12 <= index && index <= 23)
                {
                    int indexWeather = indexSmall - 12;
                        Debug.Log("W indexSmall: " + indexWeather);
                    if (TournamentsData.TourWeatherArr[indexWeather].Status == (int)ETournStatus.Won && status != (int)ETournStatus.Won)
                    {
                        continue;
                    }
                    TournamentsData.TourWeatherArr[indexWeather].Status = status;
                    if (status == (int)ETournStatus.Won)
                    {
                        TournamentsData.TourWeatherArr[indexWeather].TakePrize = true;
                        SkinTab[TournamentsData.TourWeatherArr[indexWeather].IdPrize] = 1;
                    }
                }

                // USALeague
                else if (24 <= index && index <= 35)
                {
                    int indexUSA = indexSmall - 24;
                        Debug.Log("USA indexSmall: " + indexUSA);
                    if (TournamentsData.TourUSAArr[indexUSA].Status == (int)ETournStatus.Won && status != (int)ETournStatus.Won)
                    {
                        continue;
                    }
                    TournamentsData.TourUSAArr[indexUSA].Status = status;
                    if (status == (int)ETournStatus.Won)
                    {
                        TournamentsData.TourUSAArr[indexUSA].TakePrize = true;
                        SkinTab[TournamentsData.TourUSAArr[indexUSA].IdPrize] = 1;
                    }
                }
            }
        }
        #endregion

        #region setup tips
        // Counts, per series, the tournaments that are no longer NoAvailable after the merge, for
        // use in the tip thresholds.
        int AllFLTournamentAvailable = 0;
        index = 0;
        for (; index < TournamentsData.TourArr.Count; index++)
        {
            if (TournamentsData.TourArr[index].Status != (int)ETournStatus.NoAvailable)
            {
                AllFLTournamentAvailable++;
            }
        }

        int AllWeatherTournamentAvailable = 0;
        index = 0;
        for (; index < TournamentsData.TourWeatherArr.Count; index++)
        {
            if (TournamentsData.TourWeatherArr[index].Status != (int)ETournStatus.NoAvailable)
            {
                AllWeatherTournamentAvailable++;
            }
        }

        int AllUSATournamentAvailable = 0;
        index = 0;
        for (; index < TournamentsData.TourUSAArr.Count; index++)
        {
            if (TournamentsData.TourUSAArr[index].Status != (int)ETournStatus.NoAvailable)
            {
                AllUSATournamentAvailable++;
            }
        }

        int bestSeriesAvailable = 0;
        if (bestSeriesAvailable < AllFLTournamentAvailable) bestSeriesAvailable = AllFLTournamentAvailable;
        if (bestSeriesAvailable < AllWeatherTournamentAvailable) bestSeriesAvailable = AllWeatherTournamentAvailable;
        if (bestSeriesAvailable < AllUSATournamentAvailable) bestSeriesAvailable = AllUSATournamentAvailable;

        // The best single series unlocks the challenge and multiplayer tips, and the total over
        // all three series unlocks the ranking tip. Tips are only switched on here, never off.
        if (bestSeriesAvailable >= Declaration.CHALLENGE_TOUR_LIMIT)
        {
            TipChallenge = true;
            TipMultiplayer = true;
        }

        if (AllFLTournamentAvailable + AllWeatherTournamentAvailable + AllUSATournamentAvailable >= Declaration.RANKING_TOUR_LIMIT)
        {
            TipRanking = true;
        }
        #endregion
    }

    /// <summary>
    /// Expects "timers^statuses". Timers are ';'-separated seconds for end, cooldown and ball
    /// refill at fields 0, 1 and 2, with the ball count at field 4. Statuses are a comma list for
    /// TourMachineArr. Nothing is merged unless a local machine tournament is Started.
    /// </summary>
    public void MergeCloudChallenge(string data)
    {
        DevLog.Log("ReadData DDDDDDDDDDD            MergeCloudChallenge: " + data);
        if (data.Length == 0)
        {
            return;
        }

        // The local started index is found before the cloud statuses overwrite TourMachineArr
        // below.
        int localChallengeIndex = -1;
        for (int i = 0; i < TournamentsData.TourMachineArr.Count; i++)
        {
            if (TournamentsData.TourMachineArr[i].Status == (int)ETournStatus.Started)
            {
                localChallengeIndex = i;
                break;
            }
        }

        if (localChallengeIndex == -1)//Ta wersja jest za stara
        {
            return;
        }

        string[] parts = data.Split('^');
        string[] timerFields = parts[0].Split(';');
        int EndTimeSeconds = Convert.ToInt32(timerFields[0]);
        int CDTimeSeconds = Convert.ToInt32(timerFields[1]);
        int RefillBallStempSeconds = Convert.ToInt32(timerFields[2]);
        int Balls = Convert.ToInt32(timerFields[4]);

        int ChallengeId = -1;
        string[] statuses = parts[1].Split(',');
        // Copies each usable cloud status and takes the first one that is not Won as the cloud's
        // current challenge. For example, if entries 0 and 1 are Won and entry 2 holds any other
        // usable status, ChallengeId is 2.
        for (int i = 0; i < statuses.Length && i < TournamentsData.TourMachineArr.Count; i++)
        {
            int status;
            if (int.TryParse(statuses[i], out status) && status != (int)ETournStatus.NoAvailable)
            {
                TournamentsData.TourMachineArr[i].Status = status;

                if (status == (int)ETournStatus.Won)
                {
                    continue;
                }
                else
                {
                    if (ChallengeId == -1)
                    {
                        ChallengeId = i;
                    }
                }
            }
        }

        // If both sides are on the same challenge, only the cloud ball count is taken. If the
        // cloud is further ahead, its timers are rebased from now, and the challenge is flagged
        // active with a ball ready when its end time is not later than the next-challenge time. If
        // there is no cloud challenge, the local one is cleared. A cloud challenge behind the
        // local one changes nothing here.
        if (ChallengeId == localChallengeIndex) 
        {
            ChallengeData.Balls = Balls;
            ChallengeData.First = true;
        }
        else if (ChallengeId > localChallengeIndex)
        {
            ChallengeData.challengeId = ChallengeId;
            ChallengeData.timeToFinished = DateTime.Now.AddSeconds(EndTimeSeconds);
            ChallengeData.timeToNext = DateTime.Now.AddSeconds(CDTimeSeconds);
            ChallengeData.refillBallStemp = DateTime.Now.AddSeconds(RefillBallStempSeconds);
            ChallengeData.Balls = Balls;
            ChallengeData.First = true;
            if (ChallengeData.timeToFinished <= ChallengeData.timeToNext)
            {
                ChallengeData.IsChallenge = true;
                ChallengeData.BallReady = true;
            }
        }
        else if (ChallengeId == -1)
        {
            ChallengeData.First = true;
            ChallengeData.challengeId = -1;
        }
    }

    /// <summary>
    /// Expects ';'-separated integers. Any parse or index failure is caught and logged, and fields
    /// set before the failure keep their new values.
    /// </summary>
    public void MergeUpsight(string data)
    {
        try
        {
            DevLog.Log("ReadData DDDDDDDDDDD             MergeUpsight: " + data);
            if (data.Length == 0)
            {
                return;
            }
            
            string[] parts = data.Split(';');
            int TableView = Convert.ToInt32(parts[0]);
            int BarbecueView = Convert.ToInt32(parts[1]);

            // Indexes 2 to 4 are read only when the string holds them.
            if (parts.Length >= 5)
            {
                PlayMRanked = Convert.ToInt32(parts[2]);
                PlayMTournament = Convert.ToInt32(parts[3]);

                // A cloud rating state replaces a local 0 outright; a local non-zero value is
                // replaced only by a cloud 1 or -1. For example, local 10 with cloud 0 stays 10,
                // while local 10 with cloud -1 becomes -1.
                int LRateUs = Convert.ToInt32(parts[4]);
                if (RateUs == 0)
                {
                    RateUs = LRateUs;
                }
                else if(RateUs == 10)
                {
                    if(LRateUs == 1 || LRateUs == -1)
                    {
                        RateUs = LRateUs;
                    }
                }
                else
                {
                    if (LRateUs == 1 || LRateUs == -1)
                    {
                        if (LRateUs != 0)
                        {
                            RateUs = LRateUs;
                        }
                    }
                }
            }

            // Reached only after the earlier fields parse, so a string that fails early leaves
            // this flag unchanged.
            if (!iCloudFresh)
            {
                iCloudFresh = true;
            }
            // Reads up to index 7, so the look is applied only when all eight parts are there.
            if (parts.Length >= 8)
            {
                // Equipped look indexes arrive in the form "skin^shirt^shorts" and are applied
                // only when below this bound, which is 208 with the default table.
                int CurrAllChar = GetAllCharacters();

                //TipSec2
                int TipSec2 = Convert.ToInt32(parts[5]);
                if (TipSec2 == 1)
                {
                    QuestionS2 = true;
                }

                string[] characters = parts[6].Split('^');
                int Skin = Convert.ToInt32(characters[0]);
                if (Skin < CurrAllChar)
                {
                    SkinIndex = Skin;
                }

                int Shirt = Convert.ToInt32(characters[1]);
                if (Shirt < CurrAllChar)
                {
                    ShirtIndex = Shirt;
                }

                int Shorts = Convert.ToInt32(characters[2]);
                if (Shorts < CurrAllChar)
                {
                    ShortsIndex = Shorts;
                }

                //Sec3
                int TipSec3 = Convert.ToInt32(parts[7]);
                if (TipSec3 == 1)
                {
                    QuestionS3 = true;
                }
            }
        }
        catch (Exception e)
        {
            DevLog.LogError("Error MergeUpsight: " + data + "  " + e.Message);
        }
    }
    #endregion

    public void RegisterIAP(string id)
    {
        for (int i = 0; i < PurchasedHash.Count; i++)
        {
            if (PurchasedHash[i].Equals(id))
            {
                return;
            }
        }
        PurchasedHash.Add(id);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
    }
}
