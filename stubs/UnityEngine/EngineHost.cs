// Stand-in for the Unity player loop: the host side that the start program and the tests drive (scenes, frames, device values, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
			public bool cancelled;
		}

		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<ParticleSystem> particleSystems = new List<ParticleSystem>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Object> toDestroy = new List<Object>();
		private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		private static readonly List<KeyValuePair<int, AsyncOperation>> pendingLoads = new List<KeyValuePair<int, AsyncOperation>>();
		private static readonly Dictionary<Type, Dictionary<(string, int), MethodInfo>> methods = new Dictionary<Type, Dictionary<(string, int), MethodInfo>>();
		internal static bool building;
		internal static int frameCount;
		internal static float time, unscaledTime, deltaTime, timeScale = 1f;
		internal static System.Random random = new System.Random();
		internal static Dictionary<string, string> prefs;
		internal static Touch[] touches = new Touch[0];
		internal static List<Vector2> pendingTaps = new List<Vector2>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
		internal static HashSet<string> buttonsDown = new HashSet<string>(), pendingButtons = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static int targetFrameRate = -1, sleepTimeout = SleepTimeout.SystemSetting;
		internal static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;

		internal static event Action Resetting;
		public static Exception LastException { get; set; }
		public static bool QuitRequested { get; internal set; }
		public static string PersistentDataFolder { get; set; } = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
		public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string[] JoystickNames { get; set; } = new string[0];
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static string DeviceUniqueIdentifier { get; set; } = "standin-device-0001";
		public static int AndroidSdkInt { get; set; } = 26;
		public static int ScreenWidth { get; set; } = 720;
		public static int ScreenHeight { get; set; } = 1280;
		public static ScreenOrientation DeviceOrientation { get; set; } = ScreenOrientation.Portrait;
		public static string LastOpenedUrl { get; set; }

		public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

		public static void Tap(Vector2 screenPosition) { pendingTaps.Add(screenPosition); }
		public static void PressKey(KeyCode key) { pendingKeys.Add(key); }
		public static void PressButton(string buttonName) { pendingButtons.Add(buttonName); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }

		/// <summary>
		/// Pause and focus callbacks come only when the driver calls these, while Unity raises them
		/// from the operating system.
		/// </summary>
		public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void ApplicationFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }

		public static void Run(float seconds, float step)
		{
			for (float passed = 0f; passed < seconds - 1E-06f && !QuitRequested; passed += step) Frame(step);
		}

		/// <summary>
		/// deltaTime is the caller's fixed step scaled by timeScale, not measured frame time as in
		/// Unity; for example, Frame(0.02f) at timeScale 0.5 gives deltaTime 0.01 and time +0.01,
		/// but unscaledTime still grows by the full 0.02.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			EngineHost.deltaTime = deltaTime * timeScale;
			time += EngineHost.deltaTime;
			unscaledTime += deltaTime;
			List<Touch> nextTouches = new List<Touch>();
			// A synthetic tap is Began for exactly one frame and Ended the next, at the same
			// position, with none of the Moved or Stationary frames a real finger can give in
			// Unity.
			foreach (Touch t in touches) if (t.phase == TouchPhase.Began) nextTouches.Add(new Touch(t.position, TouchPhase.Ended));
			foreach (Vector2 p in pendingTaps) nextTouches.Add(new Touch(p, TouchPhase.Began));
			pendingTaps.Clear();
			touches = nextTouches.ToArray();
			// Keys have no held state: a press shows in GetKeyDown for one frame and in GetKeyUp
			// on the frame after, however long a real press would last.
			keysUp = keysDown;
			keysDown = pendingKeys;
			pendingKeys = new HashSet<KeyCode>();
			buttonsDown = pendingButtons;
			pendingButtons = new HashSet<string>();
			// Each pending async load finishes whole at the top of the next Frame, before any
			// Start or Update runs, whereas Unity may spread a load over several frames.
			while (pendingLoads.Count > 0) {
				KeyValuePair<int, AsyncOperation> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				LoadScene(load.Key);
				load.Value.isDone = true;
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!Runs(b) || b.started) continue;
				b.started = true;
				IEnumerator routine = Call(b, "Start") as IEnumerator;
				if (routine != null && !b.destroyed) StartCoroutine(b, routine);
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b) && b.started) Call(b, "Update");
			foreach (Invocation i in invokes.ToArray()) {
				if (i.cancelled) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.due > time) continue;
				if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
				if (FindMethod(i.owner.GetType(), i.method, 0) == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (c.done) { coroutines.Remove(c); continue; }
				if (c.steppedFrame < frameCount && Ready(c)) Step(c);
			}
			foreach (ParticleSystem p in particleSystems.ToArray()) if (p.destroyed) particleSystems.Remove(p); else p.Tick(EngineHost.deltaTime);
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b) && b.started) Call(b, "LateUpdate");
			while (toDestroy.Count > 0) {
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch) Destroy(o, true);
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in gameObjects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			gameObjects.Clear();
			behaviours.Clear();
			particleSystems.Clear();
			resources.Clear();
			invokes.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			pendingLoads.Clear();
			building = false;
			frameCount = 0;
			time = unscaledTime = deltaTime = 0f;
			timeScale = 1f;
			random = new System.Random();
			prefs = null;
			touches = new Touch[0];
			pendingTaps.Clear();
			keysDown.Clear(); keysUp.Clear(); pendingKeys.Clear();
			buttonsDown.Clear(); pendingButtons.Clear();
			axes.Clear();
			targetFrameRate = -1;
			sleepTimeout = SleepTimeout.SystemSetting;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
			AudioListener.pause = false;
			JoystickNames = new string[0];
			SystemLanguage = SystemLanguage.English;
			InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			DeviceUniqueIdentifier = "standin-device-0001";
			AndroidSdkInt = 26;
			ScreenWidth = 720;
			ScreenHeight = 1280;
			DeviceOrientation = ScreenOrientation.Portrait;
			LastOpenedUrl = null;
			QuitRequested = false;
			LastException = null;
			if (Resetting != null) Resetting();
		}

		internal static void LoadScene(int buildIndex)
		{
			Action build;
			if (!scenes.TryGetValue(buildIndex, out build)) {
				Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in gameObjects.ToArray()) if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyGameObject(go);
			building = true;
			try { build(); } catch (Exception e) { Report(e); } finally { building = false; }
			foreach (MonoBehaviour b in behaviours.ToArray()) Activate(b);
			Broadcast("OnLevelWasLoaded", buildIndex);
		}

		internal static AsyncOperation LoadSceneAsync(int buildIndex)
		{
			AsyncOperation operation = new AsyncOperation();
			pendingLoads.Add(new KeyValuePair<int, AsyncOperation>(buildIndex, operation));
			return operation;
		}

		private static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.isEnabled && b.gameObject.activeInHierarchy; }

		private static void Broadcast(string method, object argument)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed && b.awoken && b.gameObject.activeInHierarchy) Call(b, method, argument);
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in gameObjects) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		internal static void Report(Exception e)
		{
			LastException = e;
			string trace = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().FullName + ": " + e.Message + " " + trace);
		}

		private static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			Dictionary<(string, int), MethodInfo> cache;
			if (!methods.TryGetValue(type, out cache)) methods[type] = cache = new Dictionary<(string, int), MethodInfo>();
			MethodInfo found;
			if (cache.TryGetValue((name, parameters), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) { found = m; break; }
				}
			}
			cache[(name, parameters)] = found;
			return found;
		}

		internal static object Call(object target, string method, params object[] arguments)
		{
			MethodInfo m = FindMethod(target.GetType(), method, arguments.Length);
			if (m == null) return null;
			try {
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments.Length == 0 ? null : arguments, null);
			} catch (Exception e) {
				Report(e);
				return null;
			}
		}

		internal static void Activate(MonoBehaviour b)
		{
			if (building || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (!b.destroyed && b.isEnabled && !b.enableCalled && b.gameObject.activeInHierarchy) {
				b.enableCalled = true;
				Call(b, "OnEnable");
			}
		}

		private static void Disable(MonoBehaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			Call(b, "OnDisable");
		}

		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (go.activeInHierarchy) Activate(b); else Disable(b);
			}
			foreach (Transform child in go.transform.children.ToArray()) if (!child.destroyed) Refresh(child.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.awoken || b.destroyed) return;
			if (b.isEnabled) Activate(b); else Disable(b);
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (obj == null) return;
			if (!now) {
				if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
				return;
			}
			if (obj is GameObject) {
				DestroyGameObject((GameObject)obj);
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			} else if (obj is Component) {
				Component c = (Component)obj;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					Disable(b);
					if (b.awoken) Call(b, "OnDestroy");
					behaviours.Remove(b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		private static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed || go.dying) return;
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			foreach (GameObject g in all) g.dying = true;
			foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Disable((MonoBehaviour)c);
			foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy");
			foreach (GameObject g in all) {
				g.destroyed = true;
				foreach (Component c in g.components) {
					c.destroyed = true;
					if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				}
				gameObjects.Remove(g);
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		private static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = b, method = method, due = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			foreach (Invocation i in invokes.ToArray()) {
				if (i.owner != b || (method != null && i.method != method)) continue;
				i.cancelled = true;
				invokes.Remove(i);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!b.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = b };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		private static bool Ready(Coroutine c)
		{
			object w = c.waitFor;
			if (w is WaitForSeconds) return time >= c.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		private static void Step(Coroutine c)
		{
			c.steppedFrame = frameCount;
			while (true) {
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) { Report(e); c.done = true; return; }
				if (!more) {
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitFor = y;
				if (y is WaitForSeconds) c.resumeAt = time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : original as GameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (source == null) {
				Object copy = original is ScriptableObject ? (Object)Activator.CreateInstance(original.GetType(), true) : original.ShallowCopy();
				if (original is ScriptableObject) CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			bool wasBuilding = building;
			building = true;
			GameObject root;
			try {
				root = CloneTree(source, null, map);
				foreach (KeyValuePair<object, object> pair in map) if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
				root.name = source.name + "(Clone)";
				root.transform.localPos = source.transform.position;
				root.transform.localEuler = source.transform.eulerAngles;
			} finally {
				building = wasBuilding;
			}
			Refresh(root);
			return component != null ? (Object)map[component] : root;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.localPos = source.transform.localPos;
			copy.transform.localEuler = source.transform.localEuler;
			copy.transform.localScl = source.transform.localScl;
			if (parent != null) {
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in source.components) if (!(c is Transform) && !c.destroyed) map[c] = copy.AddComponent(c.GetType(), false);
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Copies what Unity serializes: public or [SerializeField] fields (all fields of the engine's own types), remapping references into the copy.
		private static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType) {
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					object value = CopyValue(f.GetValue(source), map, depth);
					if (value != skip) f.SetValue(target, value);
				}
			}
		}

		private static readonly object skip = new object();

		private static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsValueType || value is string) return value;
			if (depth > 10) return skip;
			if (t.IsArray && t.GetArrayRank() == 1) {
				Array array = (Array)value, copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					object e = CopyValue(array.GetValue(i), map, depth + 1);
					if (e != skip) copy.SetValue(e, i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)value, copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) {
					object e = CopyValue(item, map, depth + 1);
					copy.Add(e == skip ? null : e);
				}
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"))) {
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			return skip;
		}
	}
}
