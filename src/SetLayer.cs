/*
 * Copies the inspector sorting order and sorting layer name onto this object's Renderer at Start.
 */
using UnityEngine;

public class SetLayer : MonoBehaviour {

	public int LayerID		= 0;
	public string LayerName = string.Empty;

	void Start () {
		this.GetComponent<Renderer>().sortingOrder = this.LayerID;
		this.GetComponent<Renderer>().sortingLayerName = this.LayerName;
	}

}
