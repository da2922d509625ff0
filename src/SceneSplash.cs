using UnityEngine;

/// <summary>
/// Scene 0, the splash: the save (first), the ads and the language pick live on across scenes or
/// run once; TermsTennis shows the logo, then the loading dots, and loads scene 1.
/// </summary>
public static class SceneSplash
{
	public static void Build()
	{
		GameScenes.Add<PersistenceData>("PersistenceData", null);

		GameObject ads = GameScenes.Obj("AdsManager", null);
		AdsManager adsManager = ads.AddComponent<AdsManager>();
		adsManager.unityAds = ads.AddComponent<UnityAds>();
		adsManager.googleAds = ads.AddComponent<GoogleAds>();
		adsManager.AdSprite = GameScenes.Spr("AdSprite");

		GameScenes.Add<Intro>("Intro", null);

		Camera cam = GameScenes.Cam("Main Camera", null, 5f, new Vector3(0f, 0f, -10f));
		cam.gameObject.tag = "MainCamera";

		Transform root = GameScenes.Obj("UI Root", null).transform;
		TermsTennis terms = GameScenes.Add<TermsTennis>("TermsTennis", root);
		terms.Logo = GameScenes.Sprite2D("Logo", terms.transform).gameObject;
		terms.Loading = GameScenes.Obj("Loading", terms.transform);
		GameScenes.Label("TxtLoading", terms.Loading.transform, "LOADING");
		terms.LoadingDots = GameScenes.Add<Loading>("LoadingDots", terms.Loading.transform);
		terms.LoadingDots.TransAnchor = GameScenes.Obj("DotsAnchor", terms.Loading.transform, new Vector3(1f, 0f, 0f)).transform;
		terms.LoadingDots.LogoBRINENEX = terms.Logo;
		terms.LoadingDots.LoadingDots = terms.LoadingDots.gameObject;
		for (int i = 0; i < 3; i++)
		{
			GameScenes.Sprite2D("Dot" + i, terms.LoadingDots.transform).transform.localPosition = new Vector3(0.2f * i, 0f, 0f);
		}
	}
}
