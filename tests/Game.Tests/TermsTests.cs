using System;
using System.IO;
using UnityEngine;
using Xunit;

// Issue 10: the terms asked on the splash gate Google Play sign-in (GCManager) and the cloud save (Cloud.WriteData).
public class TermsTests : GameTest
{
	// Runs two seconds of frames, writes the save to the cloud and tells whether the stand-in's cloud holds it.
	bool SignsInAndStoresACloudSave()
	{
		bool signedIn = TestGame.RunUntil(GooglePlayConnection.CheckState, 2f);
		MonoBehaviourSingleton<Cloud>.Instance.WriteData(Cloud.CLOUD_KEY.C_UPSIGHT);
		EngineHost.Frame(TestGame.Step);
		string store = Path.Combine(folder, "MobilePluginsStandIn.json");
		bool stored = File.Exists(store) && File.ReadAllText(store).Contains("OTT_CloudSave");
		Assert.Equal(signedIn, stored);
		return signedIn;
	}

	[Fact]
	public void DeclinedTermsKeepTheGameOffline()
	{
		TestGame.Boot(folder, acceptTerms: false);
		Assert.Equal(1, TestGame.DialogsAnswered);
		Assert.False(PersistenceData.Instance.SaveData.Terms);
		Assert.False(SignsInAndStoresACloudSave());
	}

	[Fact]
	public void AcceptedTermsSignInAndSaveToTheCloudAndAreNotAskedAgain()
	{
		TestGame.Boot(folder, acceptTerms: true);
		Assert.Equal(1, TestGame.DialogsAnswered);
		Assert.True(PersistenceData.Instance.SaveData.Terms);
		Assert.True(SignsInAndStoresACloudSave());

		TestGame.Boot(folder);
		Assert.Equal(0, TestGame.DialogsAnswered);
		Assert.True(PersistenceData.Instance.SaveData.Terms);
		Assert.True(TestGame.RunUntil(GooglePlayConnection.CheckState, 2f));
		Assert.Null(EngineHost.LastException);
	}
}
