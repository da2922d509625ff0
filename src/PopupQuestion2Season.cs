/*
 * Popup asking the player about season 2 or 3. Show stores the season, marks that question as
 * asked in the save data, and saves and writes to the cloud before opening. Yes moves the
 * tournament menu left for season 2 or right for season 3; No calls BringItOnTour.
 */
using UnityEngine;

public class PopupQuestion2Season : MonoBehaviour {
	public PadButton BtnYes;
	public PadButton BtnNo;
	public UILabel TxtMessage;

	bool btnTouch = false;
	int seasonNum = -1;

	private void Start() {
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A season other than 2 or 3 still saves and opens the popup, but keeps the previous message,
	/// and ClickYes then only closes it.
	/// </summary>
	public void Show(int season) {
		seasonNum = season;

		if (seasonNum == 2) {
			PersistenceData.Instance.SaveData.QuestionS2 = true;
			TxtMessage.text = Localization.Get("POPUP_QUESTION_SEASON2_MSG");
		} else if (seasonNum == 3) {
			PersistenceData.Instance.SaveData.QuestionS3 = true;
			TxtMessage.text = Localization.Get("POPUP_QUESTION_SEASON3_MSG");
		}

		PersistenceData.Instance.Save();
		MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_UPSIGHT);

        btnTouch = true;
		transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);

        // Here the hardware button acts as Yes, not No.
        HardwareButtonService.AddListener(ClickYes);
	}

	public void Close() {
        HardwareButtonService.RemoveListener(ClickYes);

        transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
	}

	public void ClickYes() {
		if (!btnTouch)
			return;

        Close();

        if (seasonNum == 2) {
            MonoBehaviourSingleton<MenuLogic>.Instance.MenuTournament.ClickLeft();
        } else if (seasonNum == 3) {
            MonoBehaviourSingleton<MenuLogic>.Instance.MenuTournament.ClickRight();
        }
    }

	public void ClickNo() {
		if (!btnTouch)
			return;

		Close();

        MonoBehaviourSingleton<MenuLogic>.Instance.MenuTournament.BringItOnTour();
	}
}
