/*
 * Each frame, keeps a 2D-camera child over this 3D object by projecting its position to screen
 * space and back, optionally 2 units lower and scaled by depth.
 */
using UnityEngine;

public class Camera2D3D : MonoBehaviour
{
	public Camera Camera3D;
	public Camera Camera2D;

	public Transform Child;

	public bool Scale;

	private int dirScale = 1;

	public bool Down;

	private Vector2 scalePlayer;
	private Vector2 scalePlayerMobile = new Vector2(7f, 11f);
	private Vector2 scalePlayerTv = new Vector2(7f, 13f);

	private void Start()
	{
		scalePlayer = scalePlayerMobile;

		if (MonoBehaviourSingleton<View>.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV)
		{
			scalePlayer = scalePlayerTv;
		}
	}

	private void LateUpdate()
	{
		Vector3 pos = Camera3D.WorldToScreenPoint(transform.position);
		Vector3 posCamera2D = Camera2D.ScreenToWorldPoint(pos);
		if (Down) {
			posCamera2D.y -= 2;
		}

		Child.position = posCamera2D;

		if (Scale)
		{
			Vector3 scale = Child.localScale;
			dirScale = 1;
			if (scale.x < 0f)
			{
				dirScale = -1;
			}
			// t = (8 − z)/16, clamped by Lerp, so z = 8 gives scalePlayer.x and z = −8 gives
			// scalePlayer.y. The sign of the x scale is kept for flipping.
			scale.x = scale.y = scale.z = Mathf.Lerp(scalePlayer.x, scalePlayer.y, 1f + (-8f - transform.position.z) / 16f);
			scale.x *= dirScale;

			Child.localScale = scale;
		}
	}
}
