/*
 * Message popup. Show looks up idMessage through Localization, centers and enables the popup, and
 * registers Click for the back button. Click plays a tap, unregisters, and moves the popup back
 * off-screen.
 */
using UnityEngine;

public class PopupInfo : MonoBehaviour
{
    [SerializeField]
    public PadButton BtnPlay;

    [SerializeField]
    public UILabel TxtMsg;

    private void Start()
    {
        this.transform.localPosition = new Vector3(-1000, 0, 0);
        this.gameObject.SetActive(false);
    }

    public void Show(string idMessage)
    {
        this.gameObject.SetActive(true);
        this.TxtMsg.text = Localization.Get(idMessage);

        this.transform.localPosition = Vector3.zero;
        HardwareButtonService.AddListener(Click);
    }

    public void Click()
    {
        SndManager.Instance.PlayTap();
        HardwareButtonService.RemoveListener(Click);

        this.transform.localPosition = new Vector3(-1000, 0, 0);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The "B" input button also closes the popup, checked each frame while the popup is active.
    /// </summary>
    private void LateUpdate()
    {
        if (Input.GetButtonDown("B"))
        {
            this.Click();
        }
    }
}
