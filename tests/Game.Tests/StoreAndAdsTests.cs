using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Rewarded saves, interstitials and purchases (issue 5), through the game's screens and the ads and store stand-ins.
public class StoreAndAdsTests : GameTest
{
	[Fact]
	public void RewardedSaveFromTheTableStoresTheCheckpointAfterTheAd()
	{
		MenuLogic menu = TestGame.Boot(folder, acceptTerms: true);
		Tournament tour = TournamentLogic.Instance.Data.T_Warsaw;
		tour.WonMatch();
		tour.WonMatch();
		Assert.Equal(0, tour.SavePlayerNum);

		// no internet, no ad: the checkpoint stays where it was
		menu.LunchTableWon(tour);
		TestGame.RunUntil(() => menu.GetCurrMenu() == MenuLogic.MENU_TYPE.M_TABLE, 5f);
		EngineHost.InternetReachability = NetworkReachability.NotReachable;
		TestGame.Tap(menu.MenuTable, "BtnSave");
		Assert.Equal(0, tour.SavePlayerNum);
		Assert.True(menu.PopupInfo.gameObject.activeSelf);

		// the rewarded ad plays to its end and then the checkpoint is stored and saved
		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		TestGame.Tap(menu.MenuTable, "BtnSave");
		Assert.Equal(2, tour.SavePlayerNum);
		Assert.True(menu.MenuTable.BtnSaveGray.activeSelf);

		TestGame.Boot(folder);
		Assert.Equal(2, TournamentLogic.Instance.Data.T_Warsaw.SavePlayerNum);
	}

	[Fact]
	public void ARewardedAdThatCouldNotShowIsNotGrantedByTheNextUnityInterstitial()
	{
		// offline since the start: Unity Ads has no rewarded ad
		TestGame.Boot(folder, acceptTerms: true, online: false);
		AdsManager ads = ASingleton<AdsManager>.Instance;
		bool rewarded = false;
		Assert.False(ads.ShowReward(() => rewarded = true));

		// back online, Unity Ads starts and its interstitial plays to the end
		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ads.unityAds.IsReady();
		Assert.True(ads.unityAds.IsReady());
		ads.unityAds.Show(false, string.Empty);

		Assert.False(rewarded);
	}

	[Fact]
	public void InterstitialIsShownUnlessAdsAreRemoved()
	{
		TestGame.Boot(folder, acceptTerms: true);
		AdsManager ads = ASingleton<AdsManager>.Instance;
		Assert.True(ads.googleAds.IsReady());

		// within the cooldowns nothing shows; once they passed, one interstitial shows
		ads.ShowInterstisial(false);
		Assert.Equal(0, UM_AdManager.InterstitialsShown);
		ads.LastForceAds = ads.LastRewardAds = DateTime.Now.AddHours(-1);
		ads.ShowInterstisial(false);
		Assert.Equal(1, UM_AdManager.InterstitialsShown);
		Assert.True(ads.googleAds.IsReady());

		// an unpaid ad-removal purchase removes nothing
		ads.LastForceAds = ads.LastRewardAds = DateTime.Now.AddHours(-1);
		MonoBehaviourSingleton<IAPurchaseUnity>.Instance.BuyProduct(11);
		Assert.False(PersistenceData.Instance.SaveData.AreAdsUnlocked());
		ads.ShowInterstisial(false);
		Assert.Equal(2, UM_AdManager.InterstitialsShown);

		// a paid one removes the ads (and unlocks outfit 19): no interstitial any more
		UnityPurchasing.PurchasesPay = true;
		ads.LastForceAds = ads.LastRewardAds = DateTime.Now.AddHours(-1);
		MonoBehaviourSingleton<IAPurchaseUnity>.Instance.BuyProduct(11);
		Assert.True(PersistenceData.Instance.SaveData.AreAdsUnlocked());
		Assert.True(PersistenceData.Instance.SaveData.IsUnlocked(19));
		Assert.Contains(DeclarationsInApp.IAP_12_UNLOCK_ALIEN_REM_ADS, PersistenceData.Instance.SaveData.PurchasedHash);
		ads.ShowInterstisial(false);
		Assert.Equal(2, UM_AdManager.InterstitialsShown);
	}

	[Fact]
	public void BuyingFromThePromoUnlocksOnlyWhenPaid()
	{
		MenuLogic menu = TestGame.Boot(folder, acceptTerms: true);
		SaveData save = PersistenceData.Instance.SaveData;
		int skin = save.SkinIndex;
		TestGame.Tap(menu.MenuMain, "BtnShop");
		PopupPromo promo = menu.PopupPromo;
		Assert.True(promo.gameObject.activeSelf);
		int outfit = Enumerable.Range(8, 200).Single(id => Helper.GetHeroNameById(id) == promo.TxtName.text);
		Assert.False(save.IsUnlocked(outfit));
		Assert.Equal("$0.99", promo.TxtBtnText.text);
		Assert.Null(MonoBehaviourSingleton<IAPurchaseUnity>.Instance.GetProductData(200));

		// the store answers unpaid: nothing unlocks, the popup stays
		TestGame.Tap(promo, "BtnBuy");
		Assert.False(save.IsUnlocked(outfit));
		Assert.Equal(skin, save.SkinIndex);
		Assert.Empty(save.PurchasedHash);
		Assert.True(promo.gameObject.activeSelf);

		// the test makes the store pay: the outfit unlocks and is worn, the popup closes
		UnityPurchasing.PurchasesPay = true;
		TestGame.Tap(promo, "BtnBuy");
		Assert.True(save.IsUnlocked(outfit));
		Assert.Equal(outfit, save.SkinIndex);
		Assert.Equal(outfit, save.ShirtIndex);
		Assert.Equal(outfit, save.ShortsIndex);
		Assert.Single(save.PurchasedHash);
		Assert.False(promo.gameObject.activeSelf);

		// a new start: the purchase is kept and the store is back to unpaid
		TestGame.Boot(folder);
		Assert.False(UnityPurchasing.PurchasesPay);
		Assert.True(PersistenceData.Instance.SaveData.IsUnlocked(outfit));
		Assert.Equal(outfit, PersistenceData.Instance.SaveData.SkinIndex);
	}
}
