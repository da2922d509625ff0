/*
 * Hides its GameObject once ten seconds have passed since each enabling.
 */
using UnityEngine;

public class BallMark : MonoBehaviour
{
	float ttl = 5f;

	void OnEnable()
	{
		ttl = 10f;
	}

	void Update()
	{
		ttl -= Time.deltaTime;
		if(ttl <= 0f)
			this.gameObject.SetActive(false);
	}
}
