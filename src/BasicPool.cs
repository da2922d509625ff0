/*
 * In Awake, creates Size inactive copies of PrefabObj at Declaration.TRASH under this transform,
 * then adds the prefab object itself as one more entry. GetObject returns the first inactive
 * entry, or null when all entries are active. An entry counts as free only while it is inactive,
 * so callers activate it to keep it from being returned again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasicPool : MonoBehaviour
{
    public GameObject PrefabObj;
    public int Size;

    public List<GameObject> Pool = new List<GameObject>();

    private void Awake()
    {
        for (int j = 0; j < Size; j++)
        {
            GameObject go = GameObject.Instantiate(PrefabObj);
            go.transform.position = Declaration.TRASH;
            go.SetActive(false);
            // Reusing the prefab's name drops the "(Clone)" suffix that Instantiate adds.
            go.name = PrefabObj.name;
            Pool.Add(go);
            go.transform.parent = this.transform;
        }

        PrefabObj.transform.position = Declaration.TRASH;
        PrefabObj.SetActive(false);
        Pool.Add(PrefabObj);
    }


    public GameObject GetObject()
    {
        for (int i = 0; i < Pool.Count; i++)
        {
            if (!Pool[i].activeSelf)
                return Pool[i];
        }
        return null;
    }
}
