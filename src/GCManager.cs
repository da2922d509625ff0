/*
 * Connects to Google Play Games and keeps the local player's name and a friends leaderboard list.
 * StartGC subscribes to connection events and connects only when the saved Terms flag is set. A
 * successful connection loads social top scores, and the load's callback fills FriendScore and
 * stamps timeStamp. ResetLogic repeats that load at most once per 60 seconds, and SubmitScore
 * posts a score under the same Terms check. Player connect and disconnect switch the Cloud
 * singleton's Android sync on and off, and OnDestroy removes the connection handlers.
 */
using System.Collections;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public class GCManager : MonoBehaviourSingleton<GCManager>
{
    /// <summary>
    /// Real time of the last leaderboard load or reload attempt. It starts at 0, so once 60 seconds
    /// of runtime have passed, the first ResetLogic call reloads.
    /// </summary>
    float timeStamp;
    [HideInInspector]
    public string ID;
    public int MyFlagId;
    /// <summary>
    /// Used both as the number of social scores requested and as the number of rank slots read
    /// back.
    /// </summary>
    int friendLimit = 25;
    public List<GooglePlayerTemplate> FriendScore = new List<GooglePlayerTemplate>();

    public string MyName = string.Empty;
    /// <summary>
    /// Maps a player id to a Sprite built by addPhotoTexture. Adding an id again replaces its
    /// sprite.
    /// </summary>
    public Hashtable PlayerPhoto = new Hashtable();

    public void StartGC()
    {
        init();

        fakeFriends();

    }
    void init()
    {
        if (PersistenceData.Instance.SaveData.Terms)
        {
            // The handlers are attached before Connect so the connection result reaches
            // ActionConnectionResultReceived.
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
            GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
            GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
            GooglePlayConnection.Instance.Connect();
            Debug.Log("GooglePlay: Initializing Google Play");
        }
        else
        {
            Debug.Log("GooglePlay: UNDERAGE NOT Initializing Google Play");
        }
    }
    private void OnDestroy()
    {
        // Unsubscribes only while the GooglePlayConnection singleton still exists.
        if (!GooglePlayConnection.IsDestroyed)
        {
            Debug.Log("GooglePlay: OnDestroy");
            GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
            GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        }
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        Debug.Log("GooglePlay: ActionConnectionResultReceived");
        if (result.IsSuccess && result.code == GP_ConnectionResultCode.SUCCESS)
        {
            //When we are connected, we can start using gor gameservices module
            Debug.Log("Google Play Services: Connected!");
            // OnLeaderboardsListLoaded detaches itself, so every load subscribes once more before
            // calling LoadTopScores.
            GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderboardsListLoaded;
            GooglePlayManager.Instance.LoadTopScores(Declaration.GC_LEADERBOARD_ID, GPBoardTimeSpan.ALL_TIME, GPCollectionType.SOCIAL, friendLimit);
        }
        else
        {
            Debug.Log("Google Play Services: Connection failed with code: " + result.code);
        }
    }
    void OnPlayerConnected()
    {
        Debug.Log("GooglePlayConnection: OnPlayerConnected");
        // ServerMultiLogic sends it as this player's name in an online match.
        MyName = GooglePlayManager.Instance.player.name;
        MonoBehaviourSingleton<Cloud>.Instance.InitAndroidCoud();
    }

    void OnPlayerDisconnected()
    {
        Debug.Log("GooglePlayConnection: OnPlayerDisconnected");
        MonoBehaviourSingleton<Cloud>.Instance.DisableAndroidCloud();
    }

    void OnLeaderboardsListLoaded(GooglePlayResult result)
    {
        GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderboardsListLoaded;

        if (result.IsSucceeded)
        {
            Debug.Log("Google Play Services: Getting leaderboards succes!");
            GPLeaderBoard currentLeaderboard = GooglePlayManager.Instance.GetLeaderBoard(Declaration.GC_LEADERBOARD_ID);
            if (currentLeaderboard == null)
                return;
            FriendScore.Clear();
            // Reads rank slots 0 to 24. Empty slots and ids without a known player are skipped, so
            // FriendScore can end up with fewer than 25 entries.
            for (int i = 0; i < friendLimit; i++)
            {
                GPScore gpScore = currentLeaderboard.GetScore(i, GPBoardTimeSpan.ALL_TIME, GPCollectionType.SOCIAL);
                if (gpScore != null)
                {
                    GooglePlayerTemplate gPlayer = GooglePlayManager.Instance.GetPlayerById(gpScore.PlayerId);
                    if (gPlayer != null)
                        FriendScore.Add(gPlayer);
                }
            }

            // Stamped only after a successful load.
            timeStamp = Time.realtimeSinceStartup;

        }
        else
        {
            Debug.Log("Google Play Services: Getting leaderboards failed!");
        }
    }

    public Texture2D GetFriendPhoto(string friendId)
    {
        // Looks the id up through GameCenterManager, not Google Play, and returns null when no
        // player is found.
        GK_Player gpPlayer = GameCenterManager.GetPlayerById(friendId);
        if (gpPlayer != null)
        {
            return gpPlayer.SmallPhoto;
        }
        return null;
    }
    bool addPhotoTexture(string id, Texture2D photo)
    {
        // The rect covers the whole texture, and the pivot Vector2.zero sits at its bottom-left
        // corner.
        Sprite sprite = Sprite.Create(photo, new Rect(Vector2.zero, new Vector2(photo.width, photo.height)), Vector2.zero);
        if (sprite != null)
        {
            if (!PlayerPhoto.ContainsKey(id))
            {
                PlayerPhoto.Add(id, sprite);
                return true;
            }
            else
            {
                PlayerPhoto[id] = sprite;
                return true;
            }
        }


        return false;
    }

    void HandleOnPlayerPhotoLoaded(GK_UserPhotoLoadResult result, string id)
    {
        if (result.IsSucceeded)
        {
            addPhotoTexture(id, result.Photo);
        }
    }

    public void ResetLogic()
    {
        // Throttles reloads: if the last stamp is at 100 s, calls before 160 s return at once. The
        // stamp still moves when Terms is off and nothing is loaded.
        if (timeStamp + 60 < Time.realtimeSinceStartup)
        {
            timeStamp = Time.realtimeSinceStartup;

            if (PersistenceData.Instance.SaveData.Terms)
            {

                GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderboardsListLoaded;
                GooglePlayManager.Instance.LoadTopScores(Declaration.GC_LEADERBOARD_ID, GPBoardTimeSpan.ALL_TIME, GPCollectionType.SOCIAL, friendLimit);
            }
        }

    }



    void fakeFriends()
    {
    }

    public void SubmitScore(int value)
    {
        if (PersistenceData.Instance.SaveData.Terms)
        {
            // Skipped unless the Terms flag is set. The score goes to the same leaderboard that
            // the friend list reads.
            GooglePlayManager.Instance.SubmitScoreById(Declaration.GC_LEADERBOARD_ID, value, string.Empty);
        }

    }
}
