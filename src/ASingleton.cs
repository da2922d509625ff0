using UnityEngine;

/// <summary>
/// Singleton that keeps the first found instance across scene loads, destroys extra copies, and
/// otherwise instantiates a Resources prefab named after the type.
/// </summary>
public abstract class ASingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	// static reference to persist across scenes.
	private static T _instance	= null;
	
	// prevent the instance from being accessed before it is initialized.
	protected ASingleton () {}
	
	public static T Instance {
		get {
			if (_instance == null) {
				// Search for an existing instance.
				T[] instances = FindObjectsOfType(typeof(T)) as T[];
				if ( instances.Length > 0 ) {
					_instance = instances[0];
					DontDestroyOnLoad(_instance.gameObject);
				}

				if ( instances.Length > 1 ) {
					for (int i = 1; i < instances.Length; i ++) {
						if( instances [ i ]!= null ) DestroyImmediate (instances [ i ].gameObject);
					}
				}
			}			
			
			//Creation using the prefab
			if (_instance == null) {
				// The Resources prefab must carry the type's exact name; if there is none,
				// Instance returns null.
				T prefab = Resources.Load<T>(typeof(T).Name);
				if (prefab) {
					_instance = Instantiate<T>(prefab);
					DontDestroyOnLoad(_instance.gameObject);
				}
			}			
			return _instance;
		}
	}

	protected virtual void Awake(){
		// Make sure that this is the singleton instance. this could happen via scene initialization or deserialization after a call to DontDestroyOnLoad.
		if (this != ASingleton<T>.Instance && this != null) {
			DestroyImmediate(this.gameObject);
		}
	}
}
