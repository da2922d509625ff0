/*
 * Credits screen that returns to settings through its exit button or the hardware back listener.
 * Taps on a debug target are counted, so the fifth and later taps within one opening call
 * MenuDebug.Show, and closing the screen also hides that panel.
 */
using UnityEngine;

public class MenuCreadits : MenuBase
{
#region Button Logic

	public PadButton BtnExit;

	private int		debugClickCnt;
	public MenuDebug MenuDebug;
#endregion

#region Singleton MonoBehaviour

	public override void Awake()
	{ 
		base.Awake();
		transform.localPosition = new Vector3(0, 0, 0);
	}
	#endregion

#region Nav Handlers
	public override void Open()
	{
		base.Open();
		debugClickCnt = 0;

		HardwareButtonService.AddListener (ClickExit);
	}

	public override void Close()
	{
		base.Close();
		MenuDebug.Hide();
	}
	#endregion

#region Input Handlers
	public void ClickExit() 
	{
		HardwareButtonService.RemoveListener (ClickExit);
		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		MenuLogic.SwitchMenu (MenuLogic.MENU_TYPE.M_SETTINGS);
	}

	public void ClickDebug() 
	{
		debugClickCnt++;
		if (debugClickCnt >= 5)
		{
			MenuDebug.Show();
		}
	}
	#endregion

}
