using System;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft, bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera and fall back to the main camera as the source.
	/// </summary>

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Convert world positions to screen positions, set the viewport rect and enable or disable this camera.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
            // Only topLeft's active state decides whether this camera renders.
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen y grows upward, so b.y is the bottom edge. Example: a=(100,500),
                // b=(300,200) on a 1000x1000 screen gives x 0.1, y 0.2, width 0.2, height 0.3.
                Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height,
                    (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);

                // Scaling orthographic size by the height fraction keeps world scale; height 0.3
                // with fullSize 1 gives 0.3.
                float hFactor = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != hFactor) mCam.orthographicSize = hFactor;
                mCam.enabled = true;
            }
            else
            {
                mCam.enabled = false;
            }
		}
	}
}
