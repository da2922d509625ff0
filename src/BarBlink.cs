/*
 * Feeds Parametr into the widget material's _TexUV property on every render callback.
 */
using UnityEngine;

public class BarBlink : MonoBehaviour
{
	public float Parametr;

	void Start ()
	{
		GetComponent<UIWidget> ().onRender = OnRender;
	}

	void OnRender (Material mat)
	{
		mat.SetFloat ("_TexUV", Parametr);
	}
}
