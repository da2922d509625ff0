/*
 * Singleton tutorial banner: Show sets its text and places it 99 units above or below centre
 * before activating it, while the bar backdrop starts hidden in Awake and is toggled separately.
 */
using UnityEngine;

public class TutorialBeh : MonoBehaviourSingleton<TutorialBeh>
{
	public UILabel TextLabel;

	public GameObject BarBackObj;

	private void Awake()
	{
		ShowBarHud(enable: false);
	}

	public void Show(bool up, string info)
	{
		TextLabel.text = info;
		if (up)
		{
			base.transform.localPosition = new Vector3(0f, 99f, 0f);
		}
		else
		{
			base.transform.localPosition = new Vector3(0f, -99f, 0f);
		}
		base.gameObject.SetActive(value: true);
	}

	public void TurnOff()
	{
		base.gameObject.SetActive(value: false);
	}

	public void ShowBarHud(bool enable)
	{
		BarBackObj.SetActive(enable);
	}
}
