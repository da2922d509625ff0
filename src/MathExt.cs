using UnityEngine;
using System;

public class MathExt{

	/// <summary>
	/// Lines are point plus direction; true only if they are coplanar within 1e-5 and the crossing
	/// lies at s in [0, 1] along lineVec1.
	/// </summary>
	public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2,Vector3 lineVec2){
		
		intersection 			= Vector3.zero;

		Vector3 lineVec3 		= linePoint2 - linePoint1;
		Vector3 crossVec1and2 	= Vector3.Cross(lineVec1, lineVec2);
		Vector3 crossVec3and2 	= Vector3.Cross(lineVec3, lineVec2);
		
		float planarFactor 		= Vector3.Dot(lineVec3, crossVec1and2);
		
		//Lines are not coplanar. Take into account rounding errors.
		if((planarFactor >= 0.00001f) || (planarFactor <= -0.00001f)){
			return false;
		}
		
		
		//Note: sqrMagnitude does x*x+y*y+z*z on the input vector.
		float s = Vector3.Dot(crossVec3and2, crossVec1and2) / crossVec1and2.sqrMagnitude;
		
		if((s >= 0.0f) && (s <= 1.0f)){
			intersection = linePoint1 + (lineVec1 * s);
			return true;
		}else{
			return false;
		}	
	}

	/// <summary>
	/// Infinite lines through the given point pairs, in the form A x + B y = C; solved with
	/// Cramer's rule.
	/// </summary>
	public static Vector2 LineIntersectionPoint(Vector2 ps1, Vector2 pe1, Vector2 ps2, Vector2 pe2)
	{
		// Get A,B,C of first line - points : ps1 to pe1
		float A1 = pe1.y-ps1.y;
		float B1 = ps1.x-pe1.x;
		float C1 = A1*ps1.x+B1*ps1.y;
	
		// Get A,B,C of second line - points : ps2 to pe2
		float A2 = pe2.y-ps2.y;
		float B2 = ps2.x-pe2.x;
		float C2 = A2 * ps2.x+B2 * ps2.y;
	
		// Get delta and check if the lines are parallel
		float delta = A1*B2 - A2*B1;
		// Exact zero test only: nearly parallel lines give very distant points instead of
		// throwing.
		if(delta == 0){
			Debug.LogError ("Lines are parallel");
			throw new System.Exception("Lines are parallel");
		}
	
		// now return the Vector2 intersection point
		return new Vector2( (B2*C1 - B1*C2)/delta, (A1*C2 - A2*C1)/delta);
	}
}
