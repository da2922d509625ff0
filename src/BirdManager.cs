/*
 * Owns a fixed pool of birds and places zero to two of them on the net at match start. Awake makes
 * ten clones under the prefab's parent and adds the prefab itself as an eleventh entry, all
 * cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class BirdManager : MonoBehaviourSingleton<BirdManager>
{
	public Transform PlaceLD;
	public Transform PlaceRU;
	public Transform PlaceNetLeft;
	public Transform PlaceNetRight;

	public GameObject BirdPrefab;

	private List<BirdBeh> arryBird = new List<BirdBeh>();

	private void Awake()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject go = GameObject.Instantiate(BirdPrefab);
			go.transform.parent = BirdPrefab.transform.parent;

			BirdBeh bird = go.GetComponent<BirdBeh>();
			bird.name = BirdPrefab.name;

			arryBird.Add(bird);
			bird.Clear();
		}

		BirdBeh prefabBird = BirdPrefab.GetComponent<BirdBeh>();
		arryBird.Add(prefabBird);
		prefabBird.Clear();
	}

	private void placeBird()
	{
		BirdBeh bird = null;
		// Only indices 0–9 are searched, so the prefab entry is never placed. If all ten are
		// active, no bird is added.
		for (int i = 0; i < 10; i++)
		{
			if (!arryBird[i].Active)
			{
				bird = arryBird[i];
				break;
			}
		}


		if (bird == null)
		{
			return;
		}

		float x = Random.Range(PlaceLD.position.x, PlaceRU.position.x);
		float z = Random.Range(PlaceLD.position.z, PlaceRU.position.z);
		float y = 0;
		// The bird ends up at a random point between the two net markers, at the left marker's
		// height.
		x = Random.Range(PlaceNetLeft.position.x, PlaceNetRight.position.x);
		z = Random.Range(PlaceNetLeft.position.z, PlaceNetRight.position.z);
		y = PlaceNetLeft.position.y;

		bird.Lunch(new Vector3(x, y, z));
	}

	public void StartMatch(Tournament t)
	{
		if (WeatherManager.IsWeather(t.Id) || WeatherManager.IsUSA(t.Id) || t.Type == Tournament.T_TYPE.MULTI)
		{
			return;
		}

		int birdCount = 0;
		// Half of matches get a bird and a tenth of those get two: 50% none, 45% one, 5% two.
		if (Random.value < 0.5f)
		{
			birdCount = 1;
			if (Random.value < 0.1f)
			{
				birdCount = 2;
			}
		}
		for (int i = 0; i < birdCount; i++)
		{
			placeBird();
		}
	}

	public void ResetPool()
	{
		for (int i = 0; i < arryBird.Count; i++)
		{
			arryBird[i].Clear();
		}
	}
}
