/*
 * Fades the sibling AudioSource from its current volume to 0.5 (up) or 0 (down) over half a
 * second, stopping it on a downward fade, then removes itself; Lunch must run right after
 * AddComponent.
 */
using UnityEngine;

public class VolumeChange : MonoBehaviour {

	private AudioSource myAudio;

	private float progress	= 0;
	private float from  = 0;
	private float to	= 0;
	private bool up		= false;

	public void Lunch (bool upV) {
		myAudio 		= this.GetComponent<AudioSource>();
		from 			= myAudio.volume;
		progress				= 0;
		up				= upV;		
		if( up ){
			to = 0.5f;
		}else{
			to = 0;
		}
	}

	void Update () {
		progress += Time.deltaTime*2;
		myAudio.volume = Mathf.Lerp(from, to, progress);

		//done
		if( Mathf.Abs(myAudio.volume - to) < 0.005f ){
			myAudio.volume = to;
			if(!up){
				myAudio.Stop();
			}
			Destroy(this);
		}
	}
}
