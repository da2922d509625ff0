using UnityEngine;

/// <summary>
/// Lazy singleton that finds a scene instance or creates a new GameObject; unlike ASingleton it
/// never persists across scenes or removes duplicates.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
// Returns the active instance of this singleton. Or null if no instance has been created or if the instance is already destroyed.	
	public static T GetInstance(bool allowCreation = false){
		if(allowCreation){
			return MonoBehaviourSingleton<T>.Instance;
		}
		return MonoBehaviourSingleton<T>._Instance;
	}

	private static T _Instance = null;

	public static T Instance{
		get{
			if( _Instance == null ){
				_Instance = FindObjectOfType<T>();
				if (_Instance == null ){
					_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _Instance;
		}
	}

	//Reset is intended to be overridden in the Singleton classes that use static variables that need to be reset when we want to use the singleton again
	public virtual void Reset(){
	}
}
