/*
 * Places the 3D camera for the chosen view type when the scene starts and tilts every transform in
 * AngleTab to the same pitch. It then copies the 3D camera's position and local rotation onto the
 * ball camera, so both render from one viewpoint.
 */
using UnityEngine;

public class View : MonoBehaviourSingleton<View>
{
	public enum VIEW_TYPE
	{
		VIEW_3D,
		VIEW_3D_TV,
		VIEW_LOADING
	}

	public VIEW_TYPE ViewType;

	public Camera Cam2D;

	public Camera Cam3D;

	public Camera Cam3DBall;

	public Transform[] AngleTab;

	public Transform Trans3D;

	public Transform Trans3DTV;

	private void Start()
	{
		Change();
	}

	public void Change()
	{
		// VIEW_LOADING matches no case, so the tilt stays 0 and Cam3D keeps its current position.
		float tiltAngle = 0f;
		switch (ViewType)
		{
		case VIEW_TYPE.VIEW_3D:
		{
			tiltAngle = 45f;
			Cam3D.transform.position = Trans3D.position;
			Vector3 cam3DAngles = Cam3D.transform.eulerAngles;
			cam3DAngles.x = tiltAngle;
			Cam3D.transform.eulerAngles = cam3DAngles;
			break;
		}
		case VIEW_TYPE.VIEW_3D_TV:
		{
			tiltAngle = 45f;
			Cam3D.transform.position = Trans3DTV.position;
			Vector3 eulerAngles = Cam2D.transform.eulerAngles;
			eulerAngles.x = tiltAngle;
			Cam2D.transform.eulerAngles = eulerAngles;
			break;
		}
		}
		for (int i = 0; i < AngleTab.Length; i++)
		{
			Vector3 angles = AngleTab[i].eulerAngles;
			angles.x = tiltAngle;
			AngleTab[i].eulerAngles = angles;
		}
		// Runs last so the ball camera follows whichever placement was chosen above.
		Cam3DBall.transform.position = Cam3D.transform.position;
		Cam3DBall.transform.localRotation = Cam3D.transform.localRotation;
	}
}
