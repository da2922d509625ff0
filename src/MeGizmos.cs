/*
 * Draws an editor gizmo in the chosen colour: either a cube of Size whose base sits at the
 * object's position, or a sphere of Radius centred on it.
 */
using UnityEngine;

public class MeGizmos : MonoBehaviour
{
	public enum TYPE
	{
		CUBE,
		SPHERE,
	};
	public TYPE Type;
	public Color Color = Color.red;
	public Vector3 Size = new Vector3 (0.25f, 1.0f, 0.25f);
	public float Radius = 1.0f;
	void OnDrawGizmos ()
	{
		Gizmos.color = Color;

		if (Type == TYPE.CUBE) {
			// The cube is raised by half its height so it stands on the pivot instead of being
			// centred on it.
			Gizmos.DrawCube (transform.position + new Vector3 (0f, Size.y * 0.5f, 0f), Size);
		} else if (Type == TYPE.SPHERE) {
			Gizmos.DrawSphere (transform.position, Radius);
		} 
	}

}
