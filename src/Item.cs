/*
 * Starts its animator playing and deactivates its object when AnimOver runs.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public Animator Anim;

	public void AnimOver(){
		gameObject.SetActive (false);
	}

	public void LunchAnim(){
		Anim.Play (0, 0);
	}
}
