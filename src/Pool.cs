/*
 * Pools copies of its first child. Awake adds Size minus one clones, then Reset moves each child
 * to Declaration.TRASH and deactivates it. GetItem activates and returns the first inactive child,
 * or returns null when all children are active.
 */
using UnityEngine;

public class Pool : MonoBehaviour {

	private GameObject prefab;
	public int Size = 2;

	void Awake () {

		//initialize prefab & name
		prefab = transform.GetChild (0).gameObject;

		//instantiate instances
		for(int i=0; i<Size-1; i++) {
			GameObject copy = Instantiate(prefab);
			copy.name = prefab.name;
			copy.transform.parent = transform;
		}

		Reset();
	}

	public GameObject GetItem()
	{
		for(int i = 0; i < transform.childCount; i++) {
			GameObject go = transform.GetChild (i).gameObject;
			if (!go.activeSelf) {
				go.SetActive (true);
				return go;
			}
		}
		return null;
	}

	//Reset to trash
	public void Reset()
	{
		for(int i=0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild (i);
			child.position = Declaration.TRASH;
			child.gameObject.SetActive (false);
		}
	}
}
