/*
 * Serializable challenge state kept in the persisted save: a timed challenge window, the gap
 * before the next one, and a daily stock of balls that refill after a delay. Times are absolute
 * DateTime values compared with DateTime.Now. MenuDebug.CHALLENGE_TIME shortens the windows to
 * seconds. Some methods act on PersistenceData.Instance.SaveData.ChallengeData instead of this
 * instance.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class ChallengeData
{
	public int Balls;
	public int DayOfYearBalls = -1;
	public bool BallReady;

	public DateTime refillBallStemp;

	public bool First;
	public bool IsChallenge;
	public DateTime timeToFinished;
	public DateTime timeToNext;

	public int Attempts;

	public int challengeId = -1;//дефолт
	public int challengePrizeId = -1;//номер вон прайзы

	/// <summary>
	/// Returns true only when a window is opened. The first call opens one. Later, an active window
	/// reopens once timeToNext passes or closes once timeToFinished passes, and an inactive one
	/// reopens once timeToNext passes. Reopening bumps the saved challengePrizeId. Example: at
	/// 12:00 with 3600 and 7200, the window ends at 13:00 and the next opens at 15:00.
	/// </summary>
	public bool RefreshChallenge(float timeFinishChallenge, float timeToNextChallenge)
	{
		if (!First)
		{
			DayOfYearBalls = -1;
			First = true;

			timeToFinished = DateTime.Now.AddSeconds(timeFinishChallenge);
			timeToNext = timeToFinished.AddSeconds(timeToNextChallenge);

			if (MenuDebug.CHALLENGE_TIME)
			{
				timeToFinished = DateTime.Now.AddSeconds(15);
				timeToNext = DateTime.Now.AddSeconds(25);
			}

			IsChallenge = true;
			PersistenceData.Instance.Save();
			return true;

		}
		else
		{
			if (IsChallenge)
			{

				if (DateTime.Now >= timeToNext)
				{
					PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId++;

					IsChallenge = true;

					timeToFinished = DateTime.Now.AddSeconds(timeFinishChallenge);
					timeToNext = timeToFinished.AddSeconds(timeToNextChallenge);

					if (MenuDebug.CHALLENGE_TIME)
					{
						timeToFinished = DateTime.Now.AddSeconds(15);
						timeToNext = DateTime.Now.AddSeconds(25);
					}

					return true;
				}
				else if (DateTime.Now >= timeToFinished)
				{

					IsChallenge = false;
					return false;
				}
			}
			else
			{
				bool old = IsChallenge;

				IsChallenge = DateTime.Now >= timeToNext;
				if(!old && IsChallenge)
				PersistenceData.Instance.SaveData.ChallengeData.challengePrizeId++;

				if (IsChallenge)
				{

					IsChallenge = true;

					timeToFinished = DateTime.Now.AddSeconds(timeFinishChallenge);
					timeToNext = timeToFinished.AddSeconds(timeToNextChallenge);

					if (MenuDebug.CHALLENGE_TIME)
					{
						timeToFinished = DateTime.Now.AddSeconds(15);
						timeToNext = DateTime.Now.AddSeconds(25);
					}

					return true;
				}
			}
		}
		return false;
	}

	public float GetTimeToEnd()
	{
		return (float)(timeToFinished - DateTime.Now).TotalSeconds;
	}

	public float GetTimeToNext()
	{
		return (float)(timeToNext - DateTime.Now).TotalSeconds;
	}

	public void RefreshDailyBalls(int perdayLives)
	{
		// Runs once per day of the year, and the initial −1 makes the first call refill. A refill
		// stamp 2000 hours back makes the ball ready at once.
		if (DayOfYearBalls != System.DateTime.Now.DayOfYear)//грузимся в новый день 
		{
			Balls = perdayLives;
			DayOfYearBalls = System.DateTime.Now.DayOfYear;

			refillBallStemp = System.DateTime.Now.AddHours(-2000);
			BallReady = true;
		}
	}

	public void TakeBall(float nextBallSec)
	{
		BallReady = false;
		Balls--;
		if (MenuDebug.CHALLENGE_TIME)
		{
			Balls++;
		}
		// A reminder is scheduled only while balls remain, and Attempts counts every ball taken.
		if (Balls > 0)
		{
			MonoBehaviourSingleton<LocalPushNotify>.Instance.SchedulChallengeBall(nextBallSec);
		}
		Attempts++;
		refillBallStemp = DateTime.Now.AddSeconds(nextBallSec);
	}

	public void RefillBall()
	{
		if (Balls <= 0) //когда нет мячей
		{
			BallReady = false;
			Balls = 0;
		}
		else
		{
			BallReady = true;
			refillBallStemp = DateTime.Now.AddMinutes(-30);
		}
	}

	public void SkipRefillBall()
	{
		if (!IsChallenge)
		{
			return;
		}
		// Acts only during an active challenge. Moving the stamp 2000 hours back makes IsBallReady
		// true and GetTimeToRefill negative.
		refillBallStemp = refillBallStemp.AddHours(-2000);
	}

	public float GetTimeToRefill()
	{
		return (float)(refillBallStemp - DateTime.Now).TotalSeconds;
	}

	public void ChangeAfterWin(float timeToNextChallenge)
	{
		BallReady = true;
		PersistenceData.Instance.SaveData.ChallengeData.IsChallenge = false;
		timeToNext = System.DateTime.Now.AddSeconds(timeToNextChallenge);
		if (MenuDebug.CHALLENGE_TIME)
		{
			timeToNext = System.DateTime.Now.AddSeconds(10);
		}
	}

	public void ForceQuickTime()
	{
		if (timeToFinished > System.DateTime.Now || timeToNext > System.DateTime.Now)
		{
			timeToFinished = System.DateTime.Now.AddSeconds(15);
			timeToNext = System.DateTime.Now.AddSeconds(25);
			Balls = 5;
		}
	}

	public bool CanBeNextChallenge()
	{
		if (DateTime.Now >= timeToNext)
		{
			// The ball counts as ready if it is flagged, or if the saved data's refill time has
			// passed.
			bool readyBall = BallReady;
			if (!readyBall)
			{
				float timeToRefill = PersistenceData.Instance.SaveData.ChallengeData.GetTimeToRefill();
				if (timeToRefill <= 0f)
				{
					readyBall = true;
				}
			}
			if (readyBall)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsOverChallenge()
	{
		if (IsChallenge && DateTime.Now >= timeToFinished)
		{
			return true;
		}
		return false;
	}

	public bool IsBallReady()
	{
		return DateTime.Now >= refillBallStemp;
	}
}
