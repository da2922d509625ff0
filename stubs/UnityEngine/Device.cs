// Stand-in for the Unity engine's device and player services: Time, Screen, Application, SystemInfo, Input, PlayerPrefs, Debug and the Android Java bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Time
	{
		public static float deltaTime { get { return EngineHost.deltaTime; } }
		public static float time { get { return EngineHost.time; } }
		/// <summary>
		/// Advances only when Frame adds its unscaled step, so it counts simulated time; Unity
		/// reads the real clock here.
		/// </summary>
		public static float realtimeSinceStartup { get { return EngineHost.unscaledTime; } }

		public static float timeScale {
			get { return EngineHost.timeScale; }
			set { EngineHost.timeScale = value < 0f ? 0f : value; }
		}
	}

	public sealed class Screen
	{
		public static int width { get { return EngineHost.ScreenWidth; } }
		public static int height { get { return EngineHost.ScreenHeight; } }
		public static int sleepTimeout { set { EngineHost.sleepTimeout = value; } }
		public static bool autorotateToPortrait { set { EngineHost.autorotateToPortrait = value; } }
		public static bool autorotateToPortraitUpsideDown { set { EngineHost.autorotateToPortraitUpsideDown = value; } }
		public static bool autorotateToLandscapeLeft { set { EngineHost.autorotateToLandscapeLeft = value; } }
		public static bool autorotateToLandscapeRight { set { EngineHost.autorotateToLandscapeRight = value; } }

		// Reading gives the device's current orientation; AutoRotation leaves the device where it is.
		public static ScreenOrientation orientation {
			get { return EngineHost.DeviceOrientation; }
			set { if (value != ScreenOrientation.AutoRotation) EngineHost.DeviceOrientation = value; }
		}
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public sealed class Application
	{
		public static NetworkReachability internetReachability { get { return EngineHost.InternetReachability; } }
		public static SystemLanguage systemLanguage { get { return EngineHost.SystemLanguage; } }
		public static int targetFrameRate { set { EngineHost.targetFrameRate = value; } }
		/// <summary>
		/// Only records the URL in EngineHost.LastOpenedUrl; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.LastOpenedUrl = url; }
		/// <summary>
		/// Only sets EngineHost.QuitRequested, which stops EngineHost.Run; in Unity the player
		/// itself would close.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Polish = 27,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		ChineseSimplified = 40,
		ChineseTraditional = 41
	}

	public sealed class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return EngineHost.DeviceUniqueIdentifier; } }
	}

	public sealed class Input
	{
		public static Touch[] touches { get { return (Touch[])EngineHost.touches.Clone(); } }
		public static bool anyKeyDown { get { return EngineHost.keysDown.Count > 0 || EngineHost.buttonsDown.Count > 0; } }
		/// <summary>
		/// A button name that was never pressed just gives false here, whereas Unity throws for a
		/// name not set up in the input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return EngineHost.buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return EngineHost.keysUp.Contains(key); }
		public static string[] GetJoystickNames() { return (string[])EngineHost.JoystickNames.Clone(); }

		/// <summary>
		/// An axis that was never set gives 0 here, whereas Unity throws when the axis is not set
		/// up in the input settings.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return EngineHost.axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public struct Touch
	{
		private readonly Vector2 touchPosition;
		private readonly TouchPhase touchPhase;

		internal Touch(Vector2 position, TouchPhase phase) { touchPosition = position; touchPhase = phase; }

		public TouchPhase phase { get { return touchPhase; } }
		public Vector2 position { get { return touchPosition; } }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3,
		Canceled = 4
	}

	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274
	}

	public sealed class PlayerPrefs
	{
		private static string FilePath { get { return Path.Combine(EngineHost.PersistentDataFolder, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Store {
			get {
				if (EngineHost.prefs == null) {
					EngineHost.prefs = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return EngineHost.prefs;
			}
		}

		public static bool HasKey(string key) { return Store.ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Store.TryGetValue(key, out value) ? value : string.Empty;
		}

		/// <summary>
		/// Writes the whole store to disk on every call; Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Store[key] = value ?? string.Empty;
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.PersistentDataFolder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Store));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + (message == null ? "Null" : message.ToString())); }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal string className;

		internal AndroidJavaObject() { }

		// Only the static fields the game reads are known to this device; any other raises like a missing Java field.
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (className == "android.os.Build$VERSION" && fieldName == "SDK_INT") return (FieldType)Convert.ChangeType(EngineHost.AndroidSdkInt, typeof(FieldType));
			throw new InvalidOperationException("java.lang.NoSuchFieldError: no static field " + fieldName + " in class " + className);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; }
	}
}
