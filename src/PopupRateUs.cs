/*
 * Rating prompt that counts each Show in UserRateusShown and records the answer in RateUs: 1 for
 * yes, 10 for later and -1 for no. Each answer saves, removes the hardware listener, hides the
 * panel and writes the cloud key. Yes first opens the store page and delays its cloud write by two
 * seconds.
 */
using UnityEngine;

public class PopupRateUs : MonoBehaviourSingleton<PopupRateUs> {
	public PadButton BtnNo;
	public PadButton BtnLater;
	public PadButton BtnYes;
	public UILabel Txt;

	private void Start() {}

	public void Close() {
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
	}

	public void Show() {
        PersistenceData.Instance.SaveData.UserRateusShown++;

        HardwareButtonService.AddListener(ClickLater);

		// Only English replaces the label text; other languages keep whatever the label already
		// holds.
		if (Localization.language.Equals(Declaration.LANGUAGE_ENGLISH))
			Txt.text = "DODO RATE US";

    }

	public void ClickYes() {
		PersistenceData.Instance.SaveData.RateUs = 1;
		PersistenceData.Instance.Save();

        HardwareButtonService.RemoveListener(ClickLater);

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
		
		Application.OpenURL("market://details?id=com.zalrizo.onetaptennis.android.gplay");
        // Invoke calls the method by its name, so renaming SvaeCloudAndroid breaks this delayed
        // write.
        Invoke("SvaeCloudAndroid", 2f);
    }

    public void SvaeCloudAndroid() {
        MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_UPSIGHT);
    }

    public void ClickLater() {
		PersistenceData.Instance.SaveData.RateUs = 10;
		PersistenceData.Instance.Save();

        HardwareButtonService.RemoveListener(ClickLater);

        MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
		
		MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_UPSIGHT);
	}

	public void ClickNo() {
		PersistenceData.Instance.SaveData.RateUs = -1;
		PersistenceData.Instance.Save();

        HardwareButtonService.RemoveListener(ClickLater);

		MonoBehaviourSingleton<SndManager>.Instance.PlayTap();
		transform.localPosition = Declaration.TRASH;
		gameObject.SetActive(false);
		
		MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_UPSIGHT);
	}
}
