/*
 * Returns a random sprite from Peoples; the integer Range excludes Length.
 */
using UnityEngine;

public class PeopleManager : MonoBehaviourSingleton<PeopleManager> {

	public Sprite[] Peoples;

	public Sprite GetRandomPerson(){
		return Peoples[Random.Range(0, Peoples.Length)];
	}
}
