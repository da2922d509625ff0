/*
 * Runs the startup screen. The logo shows, and after 0.2 s and another 1.25 s the terms check
 * runs. Once it passes, the loading dots replace the logo and scene 1 loads asynchronously. If the
 * saved data has not recorded acceptance, an Android dialog is shown first and its callback
 * re-enters startLogic. Separately, Update snaps the screen to a portrait orientation the first
 * time the orientation is known.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TermsTennis : MonoBehaviour 
{
	public GameObject Logo;
	public GameObject Loading;
	public Loading LoadingDots;
	
	private bool verificationCompleted = false;
	private bool termsToDisplay = false;

	private bool startUpdate = false;

	/// <summary>
	/// Set once Update has fixed the orientation, so the snap and the autorotate flags are applied
	/// only once.
	/// </summary>
	private bool knownOrient = false;

	//---------------------------------------------------------//

	// Use this for initialization
	void Awake () 
	{
		transform.localPosition = Vector3.zero;
		this.Logo.SetActive(true);
		this.Loading.SetActive(false);

		System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
		stopwatch.Start();
		while (stopwatch.ElapsedMilliseconds < 2000)
		{
		}
	}

	void Start()
	{
		this.Invoke("turnOnBRINENEXLogo", 0.2f);
	}

	private void startLogic()
	{
		// The terms are asked once, before the game goes on, while the player has not accepted them.
		if (!this.verificationCompleted && !PersistenceData.Instance.SaveData.Terms)
		{
			AndroidDialog termsDialog = AndroidDialog.Create(Localization.Get("TERMS_LABEL"), Localization.Get("TERMS_TEXT"),
				Localization.Get("POPUP_RATEUS_BTN_YES"), Localization.Get("POPUP_RATEUS_BTN_NO"));
			termsDialog.ActionComplete += OnTermsDialogComplete;
			return;
		}

		this.Logo.SetActive(false);
		this.Loading.SetActive(true);

		this.LoadingDots.UpdateLoadingDots();

		// Once Update has limited the autorotate flags to the two portrait orientations,
		// AutoRotation can only turn between those.
		Screen.orientation = ScreenOrientation.AutoRotation;

        this.loadScene();
	}

	private void OnTermsDialogComplete(AndroidDialogResult result)
	{
		// Marking the check done before re-entering startLogic lets it go on to loading whatever
		// the answer. A NO leaves Terms false, so the dialog appears again the next time this
		// screen runs.
		this.verificationCompleted = true;
		if (result == AndroidDialogResult.YES)
		{
			PersistenceData.Instance.SaveData.Terms = true;
			PersistenceData.Instance.Save();
		}
		this.startLogic();
	}

	private void turnOnBRINENEXLogo()
	{
		this.Logo.SetActive(true);
		// Chains the second delay, so startLogic first runs about 1.45 s after Start.
		this.Invoke("startLogic", 1.25f);
	}

	//---------------------------------------------------------//

	// Update is called once per frame
	void Update () 
	{
		// Landscape right maps to upside-down portrait and every other known orientation to plain
		// portrait.
		if (!this.knownOrient && Screen.orientation != ScreenOrientation.Unknown)
		{
			if (Screen.orientation == ScreenOrientation.LandscapeRight ||
				Screen.orientation == ScreenOrientation.PortraitUpsideDown )
			{
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			}
			else 
			{
				Screen.orientation = ScreenOrientation.Portrait;
			}

			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
            this.knownOrient = true;
		}
	}

	//---------------------------------------------------------//

	private void loadScene () 
	{
		SceneManager.LoadSceneAsync(1);
	}
}
