/*
 * A component holding two points, p0 and p1, with no behaviour.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
	public Vector3 p0;
	public Vector3 p1;
}
