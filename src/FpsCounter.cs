/*
 * Shows frames per second on a UILabel, recounted every half second of real time, after moving the
 * label to the screen's left edge.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
	private float updateInterval = 0.5F;
	double lastInterval;
	int frames = 0;
	float fps;
	UILabel TxtFps;

	void Start()
	{
		TxtFps = this.transform.GetComponent<UILabel>();
		frames = 0;
		lastInterval = Time.realtimeSinceStartup;

		Vector3 vScrTopLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0f));
		Vector3 newPosTxt = this.transform.position;
		newPosTxt.x = vScrTopLeft.x;
		this.transform.position = newPosTxt;
	}

	void Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if( timeNow > lastInterval + updateInterval )
		{
			// Frames over elapsed real seconds, e.g. 31 frames in 0.52 s gives about 60.
			fps = (float)(frames / (timeNow - lastInterval));
			frames = 0;
			lastInterval = timeNow;

			TxtFps.text = fps.ToString("#");
		}
	}
}
