// Stand-in for Stan's Assets common code: SA.Common.Pattern.Singleton<T> (a MonoBehaviour singleton that finds or creates its GameObject) and SA.Common.Models.Result.
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		static Singleton()
		{
			EngineHost.Resetting += () => instance = null;
		}

		public static T Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<T>();
					if (instance == null) {
						GameObject go = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(go);
						instance = go.AddComponent<T>();
					}
				}
				return instance;
			}
		}

		public static bool IsDestroyed { get { return instance == null; } }
	}
}

namespace SA.Common.Models
{
	public class Result
	{
		internal Result(bool succeeded) { IsSucceeded = succeeded; }

		public bool IsSucceeded { get; private set; }
	}
}
