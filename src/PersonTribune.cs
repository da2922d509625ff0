/*
 * Moves a crowd figure between resting height 0 and raised height 0.15: while Happy it toggles at
 * random 0.25 to 0.75 s intervals, otherwise StandUp raises it for two seconds.
 */
using UnityEngine;

public class PersonTribune : MonoBehaviour {

	public bool Happy;
	private bool up;
	private float timeCnt;

	void Update () {
		if( Happy ){
			timeCnt -= Time.deltaTime;
			if ( timeCnt <= 0 ) {
				//top
				if (up) {
					up = false;
					Vector3 lp = transform.localPosition;
					lp.y = .15f;
					transform.localPosition = lp;
				}
				//down
				else {
					up = true;
					Vector3 lp = transform.localPosition;
					lp.y = 0f;
					transform.localPosition = lp;
				}
				timeCnt = Random.Range(.25f, .75f);
			}

		}
	}

	//when point is done
	public void StandUp(){
		if (Happy)
			return;

		Vector3 lp = transform.localPosition;
		lp.y = .15f;
		transform.localPosition = lp;
		
		Invoke ("seatDown", 2f);
	}


	void seatDown ()
	{
		Vector3 lp = transform.localPosition;
		lp.y = 0f;
		transform.localPosition = lp;
	}

	/// <summary>
	/// Clears Happy, lowers the figure and cancels any pending seatDown so a queued call cannot
	/// move it later.
	/// </summary>
	public void Reset ()
	{
		Happy = false;
		Vector3 lp = transform.localPosition;
		lp.y = 0f;
		transform.localPosition = lp;

		CancelInvoke ();
	}



}
