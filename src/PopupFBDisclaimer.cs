/*
 * Disclaimer popup, shown by enabling it at the center and hidden by moving it to
 * Declaration.TRASH and disabling it. Show hooks the back button to ClickExit; ClickExit and
 * ClickLogin unhook it, while Close hides the popup without touching the listener.
 */
using UnityEngine;

public class PopupFBDisclaimer : MonoBehaviourSingleton<PopupFBDisclaimer>
{
    [SerializeField]
    public PadButton BtnLogin;
    [SerializeField]
    public PadButton BtnExit;

    private void Start()
    {
    }

    public void Close()
    {
        this.transform.localPosition = Declaration.TRASH;
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.localPosition = Vector3.zero;
        HardwareButtonService.AddListener(ClickExit);
    }

    public void ClickExit()
    {
        HardwareButtonService.RemoveListener(ClickExit);
        SndManager.Instance.PlayTap();

        this.gameObject.SetActive(false);
        this.transform.localPosition = Declaration.TRASH;
    }

    /// <summary>
    /// Hides the popup like ClickExit but without the tap sound.
    /// </summary>
    public void ClickLogin()
    {
        HardwareButtonService.RemoveListener(ClickExit);
        this.gameObject.SetActive(false);
        this.transform.localPosition = Declaration.TRASH;
    }
}
