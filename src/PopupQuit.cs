/*
 * Quit confirmation popup. Start registers Show with the hardware button for the object's whole
 * life, and Show also registers ClickNo so a further press can close the popup. ClickYes closes it
 * and quits the application.
 */
using UnityEngine;

public class PopupQuit : MonoBehaviour {
	public PadButton BtnYes;
	public PadButton BtnNo;
    bool btnTouch = false;
	
	private void Start() {
		transform.localPosition = Declaration.TRASH;

        gameObject.SetActive(false);
        HardwareButtonService.AddListener(Show);
	}

	public void Show() {
        // The popup refuses to open while MindBeh reports IsBeforeSummary.
        if (MonoBehaviourSingleton<MindBeh>.Instance.IsBeforeSummary)
            return;

        HardwareButtonService.AddListener(ClickNo);
        btnTouch = true;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);

    }

	public void Close() {
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);

        HardwareButtonService.RemoveListener(ClickNo);
    }

	public void ClickYes() {
        if (!btnTouch)
            return;

		Close();		
		Application.Quit();
	}

	public void ClickNo() {
        if (!btnTouch)
            return;

        Close();
	}
}
