/*
 * Spreads two pools of background clouds at random when a match starts, and parks them on reset.
 * StartMatch passes the tournament Id to WeatherManager. Without weather, each upper cloud starts
 * at a point drawn between U_Left and U_Right, and each lower cloud at a point between D_Left and
 * D_Right. With weather, Reset is called instead. ResetPool moves every cloud to Declaration.TRASH
 * and stops it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudManager : MonoBehaviourSingleton<CloudManager>
{
	#region - GLOBAL -

	public void ResetPool()
	{
		for(int i=0; i<ArrCloudsUp.Count; i++)
		{
			// Stop clears the cloud's active flag, so Update neither moves nor wraps it at this
			// far-off point.
			ArrCloudsUp[i].transform.position = Declaration.TRASH;
			ArrCloudsUp[i].Stop();
		}

		for(int i=0; i<ArrCloudsDown.Count; i++)
		{
			ArrCloudsDown[i].transform.position = Declaration.TRASH;
			ArrCloudsDown[i].Stop();
		}
	}

	public void StartMatch(Tournament t)
	{
		bool isWeather = WeatherManager.IsWeather(t.Id);

		if(!isWeather)
		{
			for(int i=0; i<ArrCloudsUp.Count; i++)
			{
				ArrCloudsUp[i].InitWithPosition(drawPosition(true));
			}
			
			for(int i=0; i<ArrCloudsDown.Count; i++)
			{
				ArrCloudsDown[i].InitWithPosition(drawPosition(false));
			}
		}			
		else
		{
			Reset();
		}
	}
	#endregion

	#region - FREE -

	public Transform D_Left;
	public Transform D_Right;
	public Transform U_Left;
	public Transform U_Right;

	public List<CloudBeh> ArrCloudsUp = new List<CloudBeh>();
	public List<CloudBeh> ArrCloudsDown = new List<CloudBeh>();

	private Vector3 drawPosition(bool up)
	{
		float xrand = 0f;
		float y = 0f;
		float zrand = 0f;
		if(up)
		{
			xrand = Random.Range(U_Left.position.x, U_Right.position.x);
			zrand = Random.Range(U_Left.position.z, U_Right.position.z);
		}
		else
		{
			xrand = Random.Range(D_Left.position.x, D_Right.position.x);
			zrand = Random.Range(D_Left.position.z, D_Right.position.z);
		}

		return new Vector3(xrand, y, zrand);
	}

	#endregion
}
