// Stand-in plumbing for the mobile plugins: the main-thread queue their answers go through (as the native side's
// UnitySendMessage would), the clearing of their static state on EngineHost.Resetting, and their local store file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

internal class StandInDispatcher : MonoBehaviour
{
	private static StandInDispatcher instance;
	private static readonly Queue<Action> queue = new Queue<Action>();

	static StandInDispatcher()
	{
		EngineHost.Resetting += () => { queue.Clear(); instance = null; };
	}

	internal static void Ensure()
	{
		if (instance == null) {
			GameObject go = new GameObject("StandInDispatcher");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<StandInDispatcher>();
		}
	}

	// Runs the action on the main thread in the next frame's Update.
	internal static void Post(Action action)
	{
		Ensure();
		queue.Enqueue(action);
	}

	// Raises the handlers that handlers() gives at that time with value, as Post does.
	internal static void Post<T>(Func<Action<T>> handlers, T value)
	{
		Post(() => {
			Action<T> raise = handlers();
			if (raise != null) raise(value);
		});
	}

	internal static void ClearEvents(Type type)
	{
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)) {
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		}
	}

	internal static string Setting(string variable, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(variable);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	private void Update()
	{
		GooglePlayRTM.Poll();
		for (int n = queue.Count; n > 0; n--) queue.Dequeue()();
	}
}

// The file MobilePluginsStandIn.json in EngineHost.PersistentDataFolder: what Google's servers and the device keep.
internal class StandInStore
{
	internal class SnapshotRecord
	{
		public string Description, Data;
		public long PlayedTime, LastModified;
	}

	public Dictionary<string, string> Players = new Dictionary<string, string>();
	public Dictionary<string, List<string>> Friends = new Dictionary<string, List<string>>();
	public Dictionary<string, Dictionary<string, long>> Scores = new Dictionary<string, Dictionary<string, long>>();
	public Dictionary<string, List<string>> Achievements = new Dictionary<string, List<string>>();
	public Dictionary<string, Dictionary<string, SnapshotRecord>> Snapshots = new Dictionary<string, Dictionary<string, SnapshotRecord>>();
	public List<UM_NotificationController.Notification> Notifications = new List<UM_NotificationController.Notification>();
	public int LastNotificationId;

	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	private static string FilePath { get { return Path.Combine(EngineHost.PersistentDataFolder, "MobilePluginsStandIn.json"); } }

	internal static StandInStore Load()
	{
		return File.Exists(FilePath) ? JsonSerializer.Deserialize<StandInStore>(File.ReadAllText(FilePath), options) : new StandInStore();
	}

	internal void Save()
	{
		Directory.CreateDirectory(EngineHost.PersistentDataFolder);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(this, options));
	}

	internal static V Of<V>(Dictionary<string, V> map, string key) where V : new()
	{
		V value;
		if (!map.TryGetValue(key, out value)) map[key] = value = new V();
		return value;
	}
}
