// Stand-in for Android Native's Google Play saved games (GooglePlaySavedGamesManager, GP_Snapshot*): snapshots of the
// signed-in player are kept in the local store file instead of Google's cloud.
using System;
using UnityEngine;

public class GP_SnapshotMeta
{
	public long LastModifiedTimestamp { get; internal set; }
}

public class GP_Snapshot
{
	internal string Name;
	internal StandInStore.SnapshotRecord Record;

	internal GP_Snapshot(string name, StandInStore.SnapshotRecord record)
	{
		Name = name;
		Record = record;
		meta = new GP_SnapshotMeta { LastModifiedTimestamp = record.LastModified };
	}

	public GP_SnapshotMeta meta { get; private set; }
	public string stringData { get { return Record.Data; } }
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	internal GP_SpanshotLoadResult(bool succeeded, string message, GP_Snapshot snapshot) : base(succeeded, message) { Snapshot = snapshot; }

	public GP_Snapshot Snapshot { get; private set; }
}

public class GP_SnapshotConflict
{
	internal GP_SnapshotConflict(GP_Snapshot snapshot, GP_Snapshot conflictingSnapshot)
	{
		Snapshot = snapshot;
		ConflictingSnapshot = conflictingSnapshot;
	}

	public GP_Snapshot Snapshot { get; private set; }
	public GP_Snapshot ConflictingSnapshot { get; private set; }

	// Keeps the chosen snapshot and answers with it through ActionGameSaveLoaded.
	public void Resolve(GP_Snapshot snapshot)
	{
		GooglePlaySavedGamesManager.Store(snapshot.Name, snapshot.Record);
		GooglePlaySavedGamesManager.Answer(true, new GP_SpanshotLoadResult(true, "STATUS_OK", snapshot));
	}
}

public class GooglePlaySavedGamesManager : SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>
{
	/// <summary>
	/// ActionConflict can only be raised inside this class, and nothing here raises it, so no
	/// conflict ever reaches handlers in this stub, unlike the real saved games service.
	/// </summary>
	public static event Action<GP_SnapshotConflict> ActionConflict;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;

	static GooglePlaySavedGamesManager()
	{
		EngineHost.Resetting += () => StandInDispatcher.ClearEvents(typeof(GooglePlaySavedGamesManager));
	}

	/// <summary>
	/// coverImage is not used here and the stored record keeps no cover, while the real plugin
	/// attaches the image to the snapshot's metadata.
	/// </summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData, long PlayedTime)
	{
		if (!GooglePlayConnection.CheckState()) {
			Answer(false, new GP_SpanshotLoadResult(false, "Not signed in", null));
			return;
		}
		StandInStore.SnapshotRecord record = new StandInStore.SnapshotRecord {
			Description = description, Data = spanshotData, PlayedTime = PlayedTime, LastModified = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
		};
		Store(name, record);
		Answer(false, new GP_SpanshotLoadResult(true, "STATUS_OK", new GP_Snapshot(name, record)));
	}

	public void LoadSpanshotByName(string name)
	{
		if (!GooglePlayConnection.CheckState()) {
			Answer(true, new GP_SpanshotLoadResult(false, "Not signed in", null));
			return;
		}
		StandInStore.SnapshotRecord record;
		if (StandInStore.Of(StandInStore.Load().Snapshots, GooglePlayConnection.Player.playerId).TryGetValue(name, out record)) {
			Answer(true, new GP_SpanshotLoadResult(true, "STATUS_OK", new GP_Snapshot(name, record)));
		} else {
			Answer(true, new GP_SpanshotLoadResult(false, "No snapshot named " + name, null));
		}
	}

	internal static void Store(string name, StandInStore.SnapshotRecord record)
	{
		StandInStore store = StandInStore.Load();
		StandInStore.Of(store.Snapshots, GooglePlayConnection.Player.playerId)[name] = record;
		store.Save();
	}

	internal static void Answer(bool loaded, GP_SpanshotLoadResult result)
	{
		StandInDispatcher.Post(() => loaded ? ActionGameSaveLoaded : ActionGameSaveResult, result);
	}
}
