/*
 * Singleton panel shown and hidden by moving it: Show centres and activates it, and Close
 * deactivates it and parks it at Declaration.TRASH.
 */
using UnityEngine;

public class TipMultiplayer : MonoBehaviourSingleton<TipMultiplayer>
{
	public void Close(bool force = false)
	{
		base.gameObject.SetActive(value: false);
		base.transform.localPosition = Declaration.TRASH;
	}

	public void Show()
	{
		base.transform.localPosition = Vector3.zero;
		base.gameObject.SetActive(value: true);
	}
}
