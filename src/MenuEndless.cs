/*
 * Endless-mode menu that lists the local player's score and starts an endless tournament. Awake
 * builds a pool of row objects under the grid. refresh collects PlayerInfo entries, sorts them,
 * fills the pooled rows in rank order and sizes the scroll area. ClickPlay sets up and saves the
 * endless tournament and fades out, and the fade callback starts gameplay and closes the menu. A
 * pause hook keeps a countdown to the next Monday.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuEndless : MenuBase
{
#region Button Logic

	public UIScrollView ScrollView;
	public UIGrid Grid;
	public UILabel TxtScore;
	public GameObject Slider;
	public GameObject FBInfo;
	public GameObject BtnFBInvite;
	public TimerBeh Timer;

	public PadButton BtnPlay;
	public PadButton BtnExit;
	public PadButton BtnGC;
	
	/// <summary>
	/// Set by ClickPlay and cleared in afterGoToTournament, so any further taps on Play return
	/// early while the fade is running.
	/// </summary>
	private Tournament toGoTour;

	public GameObject PlayerPrefab;

	private List<PlayerEndless> playersArry = new List<PlayerEndless>();

	public void ClickGC()
	{
		// Invoke runs on scaled time, so a timeScale of 0 would stop ShowLeaderBoards from firing.
		// That is why the timeScale reset comes first. Without a connection and without accepted
		// terms, the tap only plays the sound.
		if (Time.timeScale==0) Time.timeScale=1;
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap ();

		if (!GooglePlayConnection.CheckState())
		{
			if (PersistenceData.Instance.SaveData.Terms)
			{
				SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
				// The string must match the ShowLeaderBoards method name. The call runs one second
				// after Connect, whether or not the connection has finished by then.
				Invoke ("ShowLeaderBoards", 1);
			}
		}
		else
		{
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(Declaration.GC_LEADERBOARD_ID);
		}
	}

	public void ShowLeaderBoards()
	{
		
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(Declaration.GC_LEADERBOARD_ID);
	}
	
	public void ClickExit()
	{
		if (Time.timeScale==0) Time.timeScale=1;
		HardwareButtonService.RemoveListener (ClickExit);
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_MAIN);
	}
	
	public void ClickPlay()
	{
		if (Time.timeScale == 0) 
			Time.timeScale = 1;
		
		if (toGoTour != null)
			return;

		HardwareButtonService.RemoveListener (ClickExit);

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		toGoTour = MonoBehaviourSingleton<TournamentLogic>.Instance.Data.T_Endless;
		toGoTour.MakeEndless ();
		MonoBehaviourSingleton<TournamentLogic>.Instance.Data.LastTournament = toGoTour;
		PersistenceData.Instance.Save();
		// afterGoToTournament is the fade-out callback, so gameplay starts only once the fade to
		// black completes.
		MenuLogic.Fade.FadeOut (afterGoToTournament, Color.black);
	}

	void afterGoToTournament ()
	{
		// Switches to gameplay, fades back in, starts the stored tournament and clears toGoTour so
		// Play works the next time. The menu is closed last.
		MenuLogic.GoToGamePlay ();
		MenuLogic.Fade.FadeIn (null, Color.black);
		MenuLogic.GameLogic.StartTournament (toGoTour);
		toGoTour = null;
		MenuLogic.CloseMenu ();
	}
#endregion

#region Singleton MonoBehaviour

	public override void Awake()
	{ 
		base.Awake();
		transform.localPosition = new Vector3(0, 0, 0);

		// The prefab's own component becomes the first row, followed by 30 instantiated copies
		// parented under Grid at unit scale, for 31 rows in total.
		playersArry.Add(PlayerPrefab.GetComponent<PlayerEndless>());
		for (int i = 0; i < 30; i++)
		{
			GameObject go = Instantiate(PlayerPrefab);
			PlayerEndless pe = go.GetComponent<PlayerEndless>();
			playersArry.Add(pe);
			go.transform.parent = Grid.transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		FBInfo.SetActive(false);
		BtnFBInvite.SetActive(false);
		Timer.gameObject.SetActive (false);
	}
	#endregion

#region Refresh
	private class PlayerInfo
	{
		public enum TYPE { T_GC, T_FB };
		
		public string Name;
		public long Score;
		public bool IsPlayer;
		public string Id;
		public TYPE Type;

		public PlayerInfo(string id, string n, long s, bool p, TYPE t)
		{
			Name = n;
			Score = s;
			IsPlayer = p;
			Id = id;
			Type = t;
		}
	}

	private Vector3 scrollPosGC = new Vector3(-4.3f, -14.5f, 0f);
	private Vector2 scrollSizeGC = new Vector2(116.39f, 153f);

	private Vector3 scrollPosFB = new Vector3(-4.3f, 9.4f, 0f);
	private Vector2 scrollSizeFB = new Vector2(116.39f, 102.4f);


	public override void Open()
	{
		base.Open();

		// The score label is set before refresh. Without accepted terms, the GCManager logic is
		// reset after the list is built. The hardware back button is bound to ClickExit, which is
		// unbound again by ClickExit and ClickPlay.
		TxtScore.text = Localization.Get("KEY_SCORE") + " " + MonoBehaviourSingleton<MindBeh>.Instance.GetEndlessScore();
		refresh();

		if (!PersistenceData.Instance.SaveData.Terms)
		{
			MonoBehaviourSingleton<GCManager>.Instance.ResetLogic();
		}
		HardwareButtonService.AddListener (ClickExit);
	}

	void onFBLogin()
	{
		
		if (IsActive)
			refresh();
	}
	
	public void FBFriendsForceRefresh()
	{
		if (!IsActive)
			return;
		refresh();
	}

	private void refresh()
	{
		bool gcMode = !PersistenceData.Instance.SaveData.Terms;
		gcMode = true;
		long lastScoreGC = 0;
		
		List<PlayerInfo> playersInfo = new List<PlayerInfo>();
		
		
		Timer.gameObject.SetActive (false);
		
		if (gcMode)
		{
			
			FBInfo.SetActive(false);
			BtnFBInvite.SetActive(false);
			
			
			for (int i = 0; i < MonoBehaviourSingleton<GCManager>.Instance.FriendScore.Count; i++)
			{
				GooglePlayerTemplate gptBuf = MonoBehaviourSingleton<GCManager>.Instance.FriendScore[i];
				Debug.LogError("TODO: FRIENDS SCORE ");
			}
			
			
			// When connected, the entry uses the Google Play player id and name. Otherwise it uses
			// id "-1" and the saved name. The score is the saved endless score in both cases.
			if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			{
				if (lastScoreGC > PersistenceData.Instance.SaveData.EndlessScore)
				{
					PersistenceData.Instance.SaveData.EndlessScore = (int)lastScoreGC;
					PersistenceData.Instance.Save();
				}
				
				playersInfo.Add(new PlayerInfo(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId, SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.name, PersistenceData.Instance.SaveData.EndlessScore, true, PlayerInfo.TYPE.T_GC));
				
			}
			else
			{
				
				playersInfo.Add(new PlayerInfo("-1", PersistenceData.Instance.SaveData.Name, PersistenceData.Instance.SaveData.EndlessScore, true, PlayerInfo.TYPE.T_GC));
			}
		}

		PlayerInfo[] playersSortedByScore = playersInfo.ToArray();
		// Sorts ascending by score. On a tie involving the local player, false sorts before true,
		// so the player lands later. Reading the array from the end with scores 50 for the player,
		// 50 for another and 30 gives the player rank 1, the other rank 2 and the 30 rank 3.
		System.Array.Sort(playersSortedByScore,
		                  delegate(PlayerInfo user1, PlayerInfo user2) 
		                  { 
			if (user1.Score == user2.Score)
			{
				if (user1.IsPlayer == true || user2.IsPlayer == true)
				{
					return user1.IsPlayer.CompareTo(user2.IsPlayer);
				}
			}
			return user1.Score.CompareTo(user2.Score);
		});
		
		for (int i = 0; i < playersArry.Count; i++)
			playersArry[i].gameObject.SetActive(false);
		
		for (int i = 0; i < playersInfo.Count; i++)
		{
			PlayerEndless pe = playersArry[i];
			pe.gameObject.SetActive(true);
			playersArry.Add(pe);
			pe.transform.parent = Grid.transform;
			pe.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		// Walks the sorted array backwards, so the highest score goes to the first row with rank
		// i+1.
		int sortedIndex = playersSortedByScore.Length - 1;
		for (int i = 0; i < playersSortedByScore.Length; i ++)
		{
			PlayerEndless pe = playersArry[i];
			pe.Init(playersSortedByScore[sortedIndex].Id, i+1, playersSortedByScore[sortedIndex].Name, (int)playersSortedByScore[sortedIndex].Score, playersSortedByScore[sortedIndex].IsPlayer, playersSortedByScore[sortedIndex].Type == PlayerInfo.TYPE.T_GC);
			sortedIndex--;

		}

		
		
		if (gcMode)
		{
			Slider.transform.localPosition = new Vector3(51.47f, -5.7f, 0);
			Slider.GetComponent<SliderResize>().ResizeGC ();
			
			// With six rows or fewer, the slider is hidden and the list parent moves to x 0.
			// Longer lists keep the -4.3 x offset of scrollPosGC.
			if (playersInfo.Count <= 6)
			{
				if (Slider.activeSelf)
					Slider.SetActive(false);
				
				
				
				Vector3 BestScoresPos = scrollPosGC;
				BestScoresPos.x = 0f;
				ScrollView.transform.parent.localPosition = BestScoresPos;
				
			}
			else
			{
				ScrollView.transform.parent.localPosition = scrollPosGC;
			}

			ScrollView.panel.SetRect (0, 0, scrollSizeGC.x, scrollSizeGC.y);
		}
		else
		{
			Slider.transform.localPosition = new Vector3(51.47f, 17f, 0);
			Slider.GetComponent<SliderResize>().ResizeFB();
			if (playersInfo.Count <= 4)
			{
				if (Slider.activeSelf)
					Slider.SetActive(false);

				Vector3 TopFriendsScoresPos = scrollPosFB;
				TopFriendsScoresPos.x = 0f;
				ScrollView.transform.parent.localPosition = TopFriendsScoresPos;
			}
			else
			{
				ScrollView.transform.parent.localPosition = scrollPosFB;
			}

			ScrollView.panel.SetRect (0, 0, scrollSizeFB.x, scrollSizeFB.y);
		}
		
		// The grid lays out the active rows before the scroll view resets to its start, so the
		// reset uses the new content bounds.
		Grid.Reposition ();
		ScrollView.ResetPosition ();
	}

	void OnAdWatchedForce() 
	{
		
	}
	#endregion
#region FB
	public void ClickFB()
	{
		if (Time.timeScale==0) Time.timeScale=1;
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
	}
	
	public void ClickFBInvite()
	{
		if (Time.timeScale==0) Time.timeScale=1;
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
	}

	
	#endregion
#region Recalculate fb itme
	void OnApplicationPause(bool pause)
	{
		 calculateFBOpenTime ();
	}

	void calculateFBOpenTime()
	{
			// days counts days since Monday, and fbOpenEnd becomes the seconds left until next
			// Monday's midnight. On Wednesday at 12:00, days is 2, so 604800 - (43200 + 172800)
			// gives 388800, which is four and a half days.
			int days = 0;
		if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Monday) {
			days = 0;
		} else if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Tuesday) {
			days = 1;
		} else if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Wednesday) {
			days = 2;
		} else if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Thursday) {
			days = 3;
		} else if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Friday) {
			days = 4;
		} else if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Saturday) {
			days = 5;
		} else if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday) {
			days = 6;
		}


			fbOpenEnd = (7 * 24 * 3600) - ((System.DateTime.Now - System.DateTime.Today).TotalSeconds + 24*3600*days);
	}

	/// <summary>
	/// Returns the value computed at the last pause or resume, or 0 before the first one.
	/// </summary>
	public double GetTimeToFacebook()
	{
		return fbOpenEnd;
	}

	private bool updateTime;
	private double fbOpenEnd;
	private double fbOpenStep;
#endregion

	private static System.Comparison<PlayerInfo> dl;
	#region Reset Logic

	public void ForceResetGMS()
	{

	}
	#endregion
}
