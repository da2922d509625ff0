/*
 * Evaluates quadratic and cubic Bezier curves and their first derivatives at a parameter t.
 */
using UnityEngine;

public static class Bezier 
{
	//Qudratic
	public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, float t)
	{
		// Clamping makes t below 0 return p0 and t above 1 return p2. t 0.5 weights the points
		// 0.25, 0.5 and 0.25.
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;

		return
			oneMinusT * oneMinusT * p0 +
				2f * oneMinusT * t * p1 +
				t * t * p2;
	}

	public static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, float t) 
	{
		return  2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
	}

	//Qubic
	public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		// t 0.5 weights the four points 0.125, 0.375, 0.375 and 0.125.
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;

		return
			oneMinusT * oneMinusT * oneMinusT * p0 +
				3f * oneMinusT * oneMinusT * t * p1 +
				3f * oneMinusT * t * t * p2 +
				t * t * t * p3;
	}

	public static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		// At t 0 the result is 3(p1 - p0), and at t 1 it is 3(p3 - p2).
		t = Mathf.Clamp01(t);
		float oneMinusT = 1f - t;
		return
			3f * oneMinusT * oneMinusT * (p1 - p0) +
				6f * oneMinusT * t * (p2 - p1) +
				3f * t * t * (p3 - p2);
	}
}
