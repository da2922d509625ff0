/*
 * Drives the challenge screen from persisted ChallengeData and the tournament list. refresh picks
 * challenge and prize indices by scanning TourMachineArr, saves the result and switches the UI
 * between three states: active challenge, waiting for the next one, and all finished. Update
 * counts down the cached refill, challenge-end and next-challenge times, redraws their timer
 * labels every stepValue seconds and calls refresh when the active countdown reaches zero.
 * ClickPlay takes a ball and fades into the tournament, and afterGoToTournament starts it. While
 * toGoTour is set, the click handlers return early.
 */
using UnityEngine;
using System;


public class MenuChallenge : MenuBase 
{
    /// <summary>
    /// The label redraw interval in seconds; the countdowns themselves drop by deltaTime every
    /// frame.
    /// </summary>
    private double stepValue = 0.25;

    public TimerBeh TimerRefillBall;
    public TimerBeh TimerChallengeLeft;
    public TimerBeh TimerNextChallenge;

    public GameObject BallBasic;
    public GameObject BallGrey;

    public GameObject ObjTxtRefill;
    public GameObject ObjTxtReady;
    public GameObject ObjTxtNoMoreBalls;
    public GameObject ObjTxtFinishedAllChallenges;

    public GameObject BtnVideo;
    public GameObject BtnPlay;
    public GameObject TxtTimeLeft;
    public GameObject TxtNextChallenge;

    public UILabel TxtDiff;

    public GameObject TxtUnlockCharacter;
    public UI2DSprite SprFace;


	/// <summary>
	/// Stays -1 unless refresh reaches the active-challenge branch, which stores the prize
	/// tournament's IdPrize here.
	/// </summary>
	[HideInInspector]
	public int AbsolutePrizeId = -1;

    private bool ballReady;
    private bool isChallenge;
    private bool noMoreChallenge;

    /// <summary>
    /// Each tT field holds the seconds left, read from ChallengeData, and each Step field holds the
    /// time until that timer label is next redrawn.
    /// </summary>
    private double tTRefill;
    private double timeRefillStep;

    private double tTChEnd;
    private double timeChEndStep;

    private double tTNextCh;
    private double timeNextChStep;

    /// <summary>
    /// Set by goToTournament and cleared in afterGoToTournament; a non-null value blocks ClickExit,
    /// ClickPlay and ClickVideo during the fade.
    /// </summary>
    private Tournament toGoTour;

    public GameObject ActiveChallengeParent;
    public GameObject DeactiveChallengeParent;

	public GameObject ChallenegNotify;


    public override void Awake()
	{
        base.Awake();

        transform.localPosition = new Vector3(0f, 0f, 0f);

        ActiveChallengeParent.transform.localPosition = Vector3.zero;
        DeactiveChallengeParent.transform.localPosition = Vector3.zero;
    }

    public override void Open()
    {
        base.Open();

        // Zeroed step counters go negative on the first Update, so every visible timer label is
        // drawn at once.
        tTChEnd = 0d;
        tTRefill = 0d;
        tTNextCh = 0d;

        timeChEndStep = 0d;
        timeRefillStep = 0d;
        timeNextChStep = 0d;

        toGoTour = null;

		PersistenceData.Instance.SaveData.NotifyFBChallenge = true;
		MonoBehaviourSingleton<LocalPushNotify>.Instance.SchedulDays();

        refresh();

        // Removed again in ClickExit and ClickPlay, so each Open registers it anew.
        HardwareButtonService.AddListener(ClickExit);

        MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_CHALLENGE);
    }

	public override void Close()
	{
		base.Close();

        MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_CHALLENGE);
	}

	void refresh()
	{
		AbsolutePrizeId = -1;

        timeRefillStep = 0d;
        float refreshTime = 0f;
        float challengeDuration = 0f;
        {
            // That is 345600 s between refreshes and 259200 s of challenge time, both passed to
            // RefreshChallenge.
            refreshTime = 4f * 24f * 60f * 60f;	//4 day in seconds
            challengeDuration = 3f * 24f * 60f * 60f;   //3 day in seconds
        }

        bool isNewChallenge = PersistenceData.Instance.SaveData.ChallengeData.RefreshChallenge(refreshTime, challengeDuration);
        // On a new challenge, Attempts is reset and both indices are searched again.
        if (isNewChallenge)
        {
            PersistenceData.Instance.SaveData.ChallengeData.Attempts = 0;
            PersistenceData.Instance.SaveData.ChallengeData.challengeId = getNextChallengeId();
            PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId = getNextPrizeId();

            // A -1 from either search disables the challenge, so a -1 index is never used with
            // TourMachineArr.
            bool idsValid = true;
            if (PersistenceData.Instance.SaveData.ChallengeData.challengeId == -1)
            {
                Debug.LogError("MenuChallenge Wrong challengeId");
                idsValid = false;
            }
            if (PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId == -1)
            {
                Debug.LogError("MenuChallenge Wrong challengePrizeId");
                idsValid = false;
            }
            if (!idsValid)
            {
                PersistenceData.Instance.SaveData.ChallengeData.IsChallenge = false;
            }
            else
            {
                // The cast to int truncates the seconds until the next challenge.
                MonoBehaviourSingleton<LocalPushNotify>.Instance.SchedulChallengeTour((int)PersistenceData.Instance.SaveData.ChallengeData.GetTimeToNext());

                PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr[PersistenceData.Instance.SaveData.ChallengeData.challengeId].ChangeMachines();
            }
        }

		// A prize index left at -1 from an earlier refresh gets another search here.
		if(PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId == -1)
		{
			PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId = getNextPrizeId();
		}

		noMoreChallenge = false;
		if(PersistenceData.Instance.SaveData.ChallengeData.challengeId == -1 ||
		   PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId == -1)
		{
            noMoreChallenge = true;
        }
        // For a challenge that is already running, a failed look-ahead search also sets
        // noMoreChallenge, and that shows the finished screen instead of the active one.
        if (!isNewChallenge)
        {
            int nextChallengeId = getNextChallengeId();
            int nextPrizeId = getNextPrizeId();
            if (nextChallengeId == -1 || nextPrizeId == -1)
            {
                noMoreChallenge = true;
            }
        }

        isChallenge = PersistenceData.Instance.SaveData.ChallengeData.IsChallenge;
        // Winning the current challenge tournament ends the challenge; the > -1 check keeps a -1
        // index away from the array.
        if (PersistenceData.Instance.SaveData.ChallengeData.challengeId > -1 &&
            PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr[PersistenceData.Instance.SaveData.ChallengeData.challengeId].Status == (int)ETournStatus.Won)
        {
            isChallenge = false;
        }

        // Only the countdown that belongs to the chosen state is loaded.
        if (isChallenge)
        {
            tTChEnd = PersistenceData.Instance.SaveData.ChallengeData.GetTimeToEnd();
        }
        else if (noMoreChallenge)
        {
            //Cancel all challenge local notif yg masih ada
            MonoBehaviourSingleton<LocalPushNotify>.Instance.CancelAllChallengeTour();
		}
		else if(!isChallenge)
		{
            tTNextCh = PersistenceData.Instance.SaveData.ChallengeData.GetTimeToNext();
		}

        int maxBalls = 0;
        maxBalls = 5;

		if(isChallenge && !noMoreChallenge)
		{
            ActiveChallengeParent.SetActive(true);
            DeactiveChallengeParent.SetActive(false);

			// When the ball is ready, the play button shows. With Balls at zero or below, only the
			// no-more-balls text shows. Otherwise the refill timer and video button show.
			PersistenceData.Instance.SaveData.ChallengeData.RefreshDailyBalls(maxBalls);
			ballReady = PersistenceData.Instance.SaveData.ChallengeData.BallReady;
			if (isChallenge && !ballReady && !noMoreChallenge)
			{
                tTRefill = PersistenceData.Instance.SaveData.ChallengeData.GetTimeToRefill();
            }

			if (ballReady)
			{
                BallGrey.SetActive(false);
                BallBasic.SetActive(true);

                ObjTxtRefill.SetActive(false);
                ObjTxtReady.SetActive(true);
                ObjTxtNoMoreBalls.SetActive(false);

                TimerRefillBall.Show(false);
				BtnVideo.SetActive(false);
                BtnPlay.SetActive(true);
                TxtTimeLeft.SetActive(true);
			}
			else
			{
                BallGrey.SetActive(true);
                BallBasic.SetActive(false);

                ObjTxtRefill.SetActive(false);
                ObjTxtReady.SetActive(false);
				BtnPlay.SetActive(false);

				if (PersistenceData.Instance.SaveData.ChallengeData.Balls <= 0)
				{
                    ObjTxtNoMoreBalls.SetActive(true);

                    TimerRefillBall.Show(false);
					BtnVideo.SetActive(false);
				}
				else
				{
					ObjTxtNoMoreBalls.SetActive(false);

                    TimerRefillBall.Show(true);
					BtnVideo.SetActive(true);
				}
			}

			TxtDiff.gameObject.SetActive(true);
			TxtUnlockCharacter.SetActive(true);
			SprFace.gameObject.SetActive(true);
			TxtNextChallenge.SetActive(false);

			TimerNextChallenge.Show(false);
			TimerChallengeLeft.Show(true);
			ObjTxtFinishedAllChallenges.SetActive(false);

			// The difficulty is shown 1-based, so challengeId 0 is displayed as 1.
			TxtDiff.text = 
				Localization.Get("MENU_CHALLENGE_DIFFICULTY") + " " + (PersistenceData.Instance.SaveData.ChallengeData.challengeId + 1);

            // The prize tournament comes from challengePrizeId, which can differ from challengeId;
            // its IdPrize indexes SprFaces.
            Tournament toChallenge =
				PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr[PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId];
            SprFace.sprite2D = MonoBehaviourSingleton<SpriteKeeper>.Instance.SprFaces[toChallenge.IdPrize];
            SprFace.MakePixelPerfect();

			AbsolutePrizeId = toChallenge.IdPrize;

            // After pixel-perfect sizing, the scale is set to 1.25 on x and y.
            Vector3 scale = SprFace.transform.localScale;
            scale = new Vector3(1.25f, 1.25f, 1f);
            SprFace.transform.localScale = scale;
		}
		else if(noMoreChallenge)
		{
            ActiveChallengeParent.SetActive(false);
            DeactiveChallengeParent.SetActive(true);

            TxtDiff.gameObject.SetActive(false);
			TxtUnlockCharacter.SetActive(false);
			SprFace.gameObject.SetActive(false);
			ObjTxtFinishedAllChallenges.SetActive(true);

            BtnVideo.SetActive(false);
            BtnPlay.SetActive(false);
            ObjTxtRefill.SetActive(false);
			TxtTimeLeft.SetActive(false);
            BallGrey.SetActive(true);
            BallBasic.SetActive(false);

            TxtNextChallenge.SetActive(false);

			TimerNextChallenge.Show(false);

            // The finished state is also written back as IsChallenge false, which the Save below
            // persists.
            isChallenge = false;
            PersistenceData.Instance.SaveData.ChallengeData.IsChallenge = false;
		}
		else if(!isChallenge)
		{
            ActiveChallengeParent.SetActive(false);
            DeactiveChallengeParent.SetActive(true);

            TxtDiff.gameObject.SetActive(false);
			TxtUnlockCharacter.SetActive(false);
			SprFace.gameObject.SetActive(false);
			TimerNextChallenge.Show(true);
			TimerChallengeLeft.Show(false);
			ObjTxtFinishedAllChallenges.SetActive(false);

			BtnVideo.SetActive(false);
			BtnPlay.SetActive(false);

			TimerRefillBall.Show(false);
			ObjTxtRefill.SetActive(false);

			TxtTimeLeft.SetActive(false);

            BallGrey.SetActive(true);
            BallBasic.SetActive(false);

            TxtNextChallenge.SetActive(true);
		}

		// Every branch ends here, so each refresh persists whatever it changed.
		PersistenceData.Instance.Save();
	}

	public override void Update()
	{
		base.Update();

		// A closed menu runs no countdowns.
		if(!IsActive)
			return;

		if(isChallenge)
		{
			//Ball Timer
			if(!ballReady)
			{
				timeRefillStep -= Time.deltaTime;
				tTRefill -= Time.deltaTime;
				if(timeRefillStep <= 0d)
				{
					// Adding stepValue instead of resetting keeps the cadence. With a step left at
					// -0.01, the next redraw comes after 0.24 s.
					timeRefillStep += stepValue;
					TimerRefillBall.UpdateTimer(tTRefill);
				}

				if(tTRefill <= 0d)
				{
					// At zero a ball is refilled and saved, and refresh reloads ballReady and, if
					// needed, a new tTRefill.
					PersistenceData.Instance.SaveData.ChallengeData.RefillBall();
					PersistenceData.Instance.Save();

					refresh();
				}
			}

			//Challenge Timer
			timeChEndStep -= Time.deltaTime;
			tTChEnd -= Time.deltaTime;
			if(timeChEndStep <= 0d)
			{
				timeChEndStep += stepValue;
				TimerChallengeLeft.UpdateTimer(tTChEnd);
			}

			if(tTChEnd <= 0d)
			{
				// When the challenge time runs out, refresh lets RefreshChallenge decide the next
				// state.
				refresh();
			}
		}
        else
        {
            // The finished state has no countdown to run.
            if (noMoreChallenge)
            {
            }
            else if (!isChallenge)
            {
                //Next Challenge Timer
                timeNextChStep -= Time.deltaTime;
                tTNextCh -= Time.deltaTime;
                if (timeNextChStep <= 0d)
                {
                    timeNextChStep += stepValue;
					TimerNextChallenge.UpdateTimer(tTNextCh);
                }

                if (tTNextCh <= 0d)
                {
                    // When the wait ends, refresh can start the new challenge.
                    refresh();
                }
            }
        }
	}

	public void ClickExit()
	{
        // The listener removes itself first, so repeated hardware presses do nothing until the
        // next Open.
        HardwareButtonService.RemoveListener(ClickExit);

        if (AudioListener.pause == true)
            AudioListener.pause = false;

        if (toGoTour != null)
			return;

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

		this.MenuLogic.SwitchMenu(global::MenuLogic.MENU_TYPE.M_MAIN);
	}

	public void ClickPlay()
	{
        HardwareButtonService.RemoveListener(ClickExit);

        if (AudioListener.pause == true)
            AudioListener.pause = false;

        if (toGoTour != null)
			return;

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

		// A grace interval of 3600 seconds is passed to TakeBall.
		float chGracePeriodInterval = 0;
        chGracePeriodInterval = 3600f;
		PersistenceData.Instance.SaveData.ChallengeData.TakeBall(chGracePeriodInterval);

        PersistenceData.Instance.Save();

		// The tournament comes from TournamentLogic's Data, while refresh reads PersistenceData's
		// TournamentsData.
		goToTournament(MonoBehaviourSingleton<TournamentLogic>.Instance.Data.TourMachineArr[PersistenceData.Instance.SaveData.ChallengeData.challengeId]);
	}

    void goToTournament(Tournament tournament)
    {
        toGoTour = tournament;

        // Fades to black for 10 time units, then afterGoToTournament runs with toGoTour still set.
        this.MenuLogic.Fade.FadeOut(afterGoToTournament, Color.black, 10f);
    }

	void afterGoToTournament()
	{
		MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_CHALLENGE);

		string strHeroName = "name";
		int heroNameId = toGoTour.IdPrize;
		strHeroName = Helper.GetHeroNameById(heroNameId).Replace(" ", string.Empty);
		// The season suffix defaults to _S01_, and the weather check wins over the USA check. With
		// challengeId 2, a weather season and the hero name Red Fox, the result is R3_S02_RedFox.
		string strSeasonName = "_S01_";
		if (TournamentsData.IsSeasonWeather(toGoTour)) strSeasonName = "_S02_";
		else if (TournamentsData.IsSeasonUSA(toGoTour)) strSeasonName = "_S03_";
		string strEventName = "R" + (PersistenceData.Instance.SaveData.ChallengeData.challengeId+1) + strSeasonName + strHeroName;

        // StartTournament still needs toGoTour, so it is cleared only afterwards, and then the
        // menu is closed and refreshed.
        this.MenuLogic.GoToGamePlay();

        this.MenuLogic.Fade.FadeIn(null, Color.black, 10f);

        this.MenuLogic.GameLogic.StartTournament(toGoTour);

        toGoTour = null;

        this.MenuLogic.CloseMenu();

		refresh();

		//btn video handle disini
		BtnVideo.SetActive(false);
	}

	public void ClickVideo()
	{
        if (AudioListener.pause == true)
            AudioListener.pause = false;

        if (toGoTour != null)
			return;

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();

		// With no connection, a popup shows and no ad is requested.
		if(!iOSBasicPlugin.IsInternet())
		{
			this.MenuLogic.PopupInfo.Show("POPUP_INFO_NO_INTERNET");
			return;
		}

		if (ASingleton<AdsManager>.Instance.IsRewardReady())
        {
			// When the reward is granted, OnAdRewardedEvent runs, which cancels ball notifications
			// and skips the refill.
			ASingleton<AdsManager>.Instance.ShowReward(OnAdRewardedEvent);
        } 
		else 
		{
			this.MenuLogic.PopupInfo.Show("POPUP_INFO_NO_ADS");
        }
    }

    public void OnAdRewardedEvent()
    {
        Debug.Log("&&& SAVE BALL_LIFE");
        MonoBehaviourSingleton<LocalPushNotify>.Instance.CancelAllChallengeBall();

        OnRefillSkip();
    }

	/// <summary>
	/// Skips the refill, saves, writes to the cloud and redraws the screen from the new ball state.
	/// </summary>
	void OnRefillSkip()
	{
        PersistenceData.Instance.SaveData.ChallengeData.SkipRefillBall();
		PersistenceData.Instance.Save();

        MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_CHALLENGE);

		refresh();
	}

	/// <summary>
	/// Runs on both pause and resume and replaces the frame-decremented countdowns with values read
	/// fresh from ChallengeData.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		tTChEnd = PersistenceData.Instance.SaveData.ChallengeData.GetTimeToEnd();
		tTNextCh = PersistenceData.Instance.SaveData.ChallengeData.GetTimeToNext();
		tTRefill = PersistenceData.Instance.SaveData.ChallengeData.GetTimeToRefill();
	}

	/// <summary>
	/// Returns -1 when all challenges are finished. Otherwise it starts at the stored id (-1
	/// becomes 0) and, on each of Count passes, returns the current entry if it is Started, or else
	/// steps one entry ahead with wraparound and returns it if it is not Won. Example: four entries
	/// with stored id 1, where entry 1 is not Started and entry 2 is not Won, returns 2 on the
	/// first pass.
	/// </summary>
	int getNextChallengeId()
	{
        bool isAllFinished = PersistenceData.Instance.SaveData.TournamentsData.IsAllChallengeFinished();
        if (isAllFinished)
        {
            return -1;
        }

		int challengeId = PersistenceData.Instance.SaveData.ChallengeData.challengeId;
		for(int i = 0; i < PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr.Count; ++i)
		{
			if(challengeId == -1)
			{
				challengeId = 0;
			}
			if(challengeId >= PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr.Count)
			{
				challengeId = 0;
			}
			if(PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr[challengeId].Status == (int)ETournStatus.Started)
			{
				return challengeId;
			}

			challengeId++;
			if(challengeId >= PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr.Count)
			{
				challengeId = 0;
			}
			if(PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr[challengeId].Status != (int)ETournStatus.Won)
			{
				return challengeId;
			}
		}

		return -1;
	}

	/// <summary>
	/// Scans up to Count entries from the stored prize index (-1 becomes 0), wrapping past the end,
	/// and returns the first entry whose IdPrize hero is not unlocked, or -1. Example: with four
	/// entries, stored 3, hero 3 unlocked and hero 0 locked, it returns 0.
	/// </summary>
	int getNextPrizeId()
	{
		int prizeId = PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId;
		if(prizeId == -1)
		{
			prizeId = 0;
		}
		for(int i = 0; i < PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr.Count; ++i)
		{
			if(prizeId >= PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr.Count)
			{
				prizeId = 0;
			}
			int heroID = PersistenceData.Instance.SaveData.TournamentsData.TourMachineArr[prizeId].IdPrize;
			if(!PersistenceData.Instance.SaveData.IsUnlocked(heroID))
			{
				return prizeId;
			}

			prizeId++;
		}
		
		return -1;
	}

	/// <summary>
	/// The checks run in order and each can override the last: an active challenge with a ready
	/// ball turns the badge on, and a possible next challenge with valid ids turns it on too. An
	/// over challenge turns it off, and First being false turns it on. The badge always ends off
	/// when no locked prize remains.
	/// </summary>
	public void UpdateNotify()
	{
		ChallenegNotify.SetActive(PersistenceData.Instance.SaveData.ChallengeData.BallReady
			&& PersistenceData.Instance.SaveData.ChallengeData.IsChallenge);
		if(PersistenceData.Instance.SaveData.ChallengeData.IsChallenge &&
		   PersistenceData.Instance.SaveData.ChallengeData.IsBallReady())
		{
			ChallenegNotify.SetActive(true);
        }

		if(PersistenceData.Instance.SaveData.ChallengeData.CanBeNextChallenge() &&
		   MonoBehaviourSingleton<TournamentLogic>.Instance.GetUnlockTournametsToChallange() &&
		   PersistenceData.Instance.SaveData.TipChallenge)
		{
			int challengeId = getNextChallengeId();
			int prizeId = getNextPrizeId();
			if(challengeId != -1 && prizeId != -1)
			{
				ChallenegNotify.SetActive(true);
			}
		}
		else if(PersistenceData.Instance.SaveData.ChallengeData.IsOverChallenge())
		{
			ChallenegNotify.SetActive(false);
		}
		if(!PersistenceData.Instance.SaveData.ChallengeData.First)
		{
			ChallenegNotify.SetActive(true);
		}

		if(ChallenegNotify.activeSelf && getNextPrizeId() == -1)
		{
			ChallenegNotify.SetActive(false);
		}
	}

	public void ForceNotifyOff()
	{
		ChallenegNotify.SetActive(false);
	}
}
