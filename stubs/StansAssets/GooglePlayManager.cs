// Stand-in for Android Native's Google Play Games services (GooglePlayManager: leaderboards, achievements, friends;
// GooglePlaySavedGamesManager: saved games): what Google's servers would keep is kept in the local store file.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPBoardTimeSpan { ALL_TIME = 2 }

public enum GPCollectionType { SOCIAL = 1 }

public class GooglePlayerTemplate
{
	internal GooglePlayerTemplate(string playerId, string name)
	{
		this.playerId = playerId;
		this.name = name;
	}

	public string name { get; private set; }
	public string playerId { get; private set; }
}

public class GPScore
{
	internal long Value;
	internal int Rank;
	internal GPBoardTimeSpan Span;
	internal GPCollectionType Collection;

	public string PlayerId { get; internal set; }
}

public class GPLeaderBoard
{
	internal readonly List<GPScore> Scores = new List<GPScore>();

	// rank is 1-based, as Google's ranks are.
	public GPScore GetScore(int rank, GPBoardTimeSpan scope, GPCollectionType collection)
	{
		return Scores.Find(s => s.Rank == rank && s.Span == scope && s.Collection == collection);
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	private readonly Dictionary<string, GPLeaderBoard> leaderboards = new Dictionary<string, GPLeaderBoard>();
	private readonly List<string> friends = new List<string>();

	public static event Action<GooglePlayResult> ActionFriendsListLoaded;
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

	static GooglePlayManager()
	{
		EngineHost.Resetting += () => StandInDispatcher.ClearEvents(typeof(GooglePlayManager));
	}

	// Host side: makes playerId a friend of the player the GooglePlayConnection.PlayerId setting names.
	public static void AddFriend(string playerId, string name)
	{
		StandInStore store = StandInStore.Load();
		List<string> list = StandInStore.Of(store.Friends, GooglePlayConnection.PlayerId);
		if (!list.Contains(playerId)) list.Add(playerId);
		store.Players[playerId] = name;
		store.Save();
	}

	public GooglePlayerTemplate player { get { return GooglePlayConnection.Player; } }

	public List<string> friendsList { get { return friends; } }

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		GPLeaderBoard board;
		return leaderboards.TryGetValue(leaderboardId, out board) ? board : null;
	}

	public GooglePlayerTemplate GetPlayerById(string playerId)
	{
		string name;
		return StandInStore.Load().Players.TryGetValue(playerId, out name) ? new GooglePlayerTemplate(playerId, name) : null;
	}

	public void SubmitScoreById(string leaderboardId, long score, string tag = "")
	{
		if (!GooglePlayConnection.CheckState()) {
			Debug.Log("GooglePlayManager: not signed in, score not submitted");
			return;
		}
		StandInStore store = StandInStore.Load();
		Dictionary<string, long> board = StandInStore.Of(store.Scores, leaderboardId);
		long best;
		// Only a higher score replaces the stored one, and the tag is dropped. Google Play
		// leaderboards can also be set so that a lower score is better, and they keep a score's
		// tag.
		if (!board.TryGetValue(player.playerId, out best) || score > best) {
			board[player.playerId] = score;
			store.Save();
		}
	}

	// Loads the best scores of the signed-in player and their friends, highest first.
	public void LoadTopScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		if (!GooglePlayConnection.CheckState()) {
			StandInDispatcher.Post(() => ActionLeaderboardsLoaded, new GooglePlayResult(false, "Not signed in"));
			return;
		}
		StandInStore store = StandInStore.Load();
		List<string> social = new List<string>(StandInStore.Of(store.Friends, player.playerId));
		social.Add(player.playerId);
		GPLeaderBoard loaded = new GPLeaderBoard();
		int rank = 0;
		foreach (KeyValuePair<string, long> entry in StandInStore.Of(store.Scores, leaderboardId).Where(e => social.Contains(e.Key)).OrderByDescending(e => e.Value).Take(maxResults)) {
			loaded.Scores.Add(new GPScore { PlayerId = entry.Key, Value = entry.Value, Rank = ++rank, Span = span, Collection = collection });
		}
		leaderboards[leaderboardId] = loaded;
		StandInDispatcher.Post(() => ActionLeaderboardsLoaded, new GooglePlayResult(true, "STATUS_OK"));
	}

	public void UnlockAchievementById(string achievementId)
	{
		if (!GooglePlayConnection.CheckState()) {
			Debug.Log("GooglePlayManager: not signed in, achievement " + achievementId + " not unlocked");
			return;
		}
		StandInStore store = StandInStore.Load();
		List<string> unlocked = StandInStore.Of(store.Achievements, player.playerId);
		if (!unlocked.Contains(achievementId)) {
			unlocked.Add(achievementId);
			store.Save();
			Debug.Log("GooglePlayManager: achievement unlocked: " + achievementId);
		}
	}

	public void LoadFriends()
	{
		if (!GooglePlayConnection.CheckState()) {
			StandInDispatcher.Post(() => ActionFriendsListLoaded, new GooglePlayResult(false, "Not signed in"));
			return;
		}
		friends.Clear();
		friends.AddRange(StandInStore.Of(StandInStore.Load().Friends, player.playerId));
		StandInDispatcher.Post(() => ActionFriendsListLoaded, new GooglePlayResult(true, "STATUS_OK"));
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		Debug.Log("GooglePlayManager: ShowLeaderBoardById " + leaderboardId + " (Google's leaderboard screen is not rebuilt)");
	}
}
