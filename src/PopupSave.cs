/*
 * Offers to continue a tournament either straight away or after a rewarded ad. Show opens the
 * popup, sets SaveRemCnt to 0 and maps the hardware button to ClickPlay.
 */
using UnityEngine;

public class PopupSave : MonoBehaviour {
	public PadButton BtnPlay;
	public PadButton BtnSave;
	bool btnTouch = false;

	private void Start() {
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
	}

	public void Show() {
        btnTouch = true;
        transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);

		PersistenceData.Instance.SaveData.TournamentsData.SaveRemCnt = 0;

		HardwareButtonService.AddListener(ClickPlay);
	}

	public void Close() {
		HardwareButtonService.RemoveListener(ClickPlay);

		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
	}

	public void ClickSave() {
		if (!btnTouch)
			return;

		ASingleton<AdsManager>.Instance.ShowReward(OnTournamentSavePopup);
	}

	public void ClickPlay() {
        if (!btnTouch)
            return;

        // btnTouch is cleared first so repeated taps cannot call MenuTable.ClickPlay again.
        btnTouch = false;
		
		MonoBehaviourSingleton<MenuLogic>.Instance.MenuTable.ClickPlay();
		Close();
	}

	/// <summary>
	/// Reward callback for ShowReward. It clears btnTouch so the buttons stop responding, then
	/// applies the MenuTable save step before starting play.
	/// </summary>
	private void OnTournamentSavePopup() {
		btnTouch = false;
		MonoBehaviourSingleton<MenuLogic>.Instance.MenuTable.OnTournamentSavePopup();
		MonoBehaviourSingleton<MenuLogic>.Instance.MenuTable.ClickPlay();
	}
}
