/*
 * About screen menu: opening registers the hardware back button as exit, exit returns to settings
 * and credits opens the credits menu, each with a tap sound. The EULA, privacy and terms handlers
 * only play the tap.
 */
using UnityEngine;

public class MenuAbout : MenuBase {
    public PadButton BtnExit;
    public PadButton BtnPrivacy;
    public PadButton BtnCredits;

    public override void Awake()
    {
        base.Awake();
        // Places the menu at its parent's origin after the base setup.
        transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    public override void Open()
    {
        base.Open();
        // The hardware back button acts as exit while open; ClickExit and ClickCredits remove the
        // listener so it does not outlive the screen.
        HardwareButtonService.AddListener(ClickExit);
    }

    public void ClickExit()
    {
        HardwareButtonService.RemoveListener(ClickExit);
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_SETTINGS);
    }

    public void ClickCredits()
    {
        HardwareButtonService.RemoveListener(ClickExit);
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        MenuLogic.SwitchMenu(MenuLogic.MENU_TYPE.M_CREDITS);
    }

    public void ClickEULA()
    {
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
        
    }

    public void ClickPrivacy()
    {
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
    }

    public void ClickTerms()
    {
        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
    }
}
