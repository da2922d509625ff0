/*
 * Setting reset copies baseLayerOrder into the particle renderer's sortingOrder once and then
 * clears the flag, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetOrderInParticle : MonoBehaviour {
	public int baseLayerOrder;
	ParticleSystem particle;
	UIWidget uiWidget;

	public bool reset;

	public bool set;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (reset) {
			GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = baseLayerOrder;
			reset = false;
		}
	}
}
