/*
 * Yes/no confirmation popup. Show opens it and maps the hardware button to ClickNo; ClickYes
 * closes it, resets the current tournament as a loss if there is one, and returns to the main
 * menu.
 */
using UnityEngine;

public class PopupQuestion : MonoBehaviour {
	public PadButton BtnYes;
	public PadButton BtnNo;
	bool btnTouch = false;

	private void Start() {
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
	}

	public void Show() {
		btnTouch = true;
		transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);

        HardwareButtonService.AddListener(ClickNo);
    }

	public void Close() {
        HardwareButtonService.RemoveListener(ClickNo);

        transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// btnTouch stays false until the first Show, so clicks before then do nothing.
	/// </summary>
	public void ClickYes() {
		if (!btnTouch)
			return;

		Close();

		Tournament tournament = MonoBehaviourSingleton<MindBeh>.Instance.GetTournament();
        
		if (tournament != null) 
			tournament.ResetByLose();

	    MonoBehaviourSingleton<MenuLogic>.Instance.SwitchMenu(MenuLogic.MENU_TYPE.M_MAIN);
	}

	public void ClickNo() {
		if (!btnTouch)
			return;

		Close();
	}
}
