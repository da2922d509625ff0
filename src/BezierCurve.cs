/*
 * Cubic Bézier component over four fixed points, evaluated by the Bezier helper and mapped from
 * this object's local space into world space.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
	//. FIXED count
	//. 1-2-3-4

	public Vector3[] points;

	private void Awake()
	{
	}
	public Vector3 GetPoint(float t) {
		return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
	}

	public Vector3 GetVelocity(float t) {
		return
			transform.TransformPoint(
				Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) -
			transform.position;
	}

	public Vector3 GetDirection(float t) {
		return GetVelocity(t).normalized;
	}
}
