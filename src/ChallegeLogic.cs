/*
 * Keeps a countdown in seconds to Friday 00:00 local time, which ends a weekly challenge window.
 * It counts down per frame only while IsChallenge is set.
 */
using UnityEngine;
using System;

public class ChallegeLogic : MonoBehaviourSingleton<ChallegeLogic>
{
	public float TimeToFinished;
	public int SEC_IN_DAY = 86400;
	public bool IsChallenge;

	private float timeStep = 2f;

	private void Awake()
	{

	}

	private void takeNewChallenge()
	{
		CheckChallenge();
	}


	private void OnEnable()
	{
		CheckChallenge();
	}

	public void CheckChallenge()
	{
		// Four days after Monday 00:00 is Friday 00:00. Example: Tuesday 06:00 is 108000 s past
		// Monday, leaving 237600 s. From Friday on, the result is negative.
		TimeToFinished = SEC_IN_DAY * 4 - GetSecSinceMonday();
	}

	private void Update()
	{
		if (IsChallenge)
		{
			TimeToFinished -= Time.deltaTime;
			if (TimeToFinished <= 0f)
			{
				IsChallenge = false;
			}
		}
		else
		{
			timeStep -= Time.deltaTime;
			if (timeStep <= 0f)
			{
				timeStep = 2f;
			}
		}
	}

	private bool isChallengeAvailable()
	{
		return false;
	}

	public float GetSecSinceMonday()
	{
		int extraToMonday = 0;
		if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
		{
			extraToMonday = 0;
		}
		else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
		{
			extraToMonday = 1;
		}
		else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
		{
			extraToMonday = 2;
		}
		else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
		{
			extraToMonday = 3;
		}
		else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
		{
			extraToMonday = 4;
		}
		else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
		{
			extraToMonday = 5;
		}
		else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
		{
			extraToMonday = 6;
		}
		// Seconds since local midnight plus whole days since Monday.
		return (float)(DateTime.Now - DateTime.Today).TotalSeconds + SEC_IN_DAY * extraToMonday;
	}

}
