/*
 * Tests for the editor side of the GameSettings global config, each run inside a SceneTest scene
 * and checked through its Log. One test writes the AppLovin key, the AdMob id and the bundle
 * identifier into a copied Android manifest and reads them back. Another checks the store link,
 * the store list, a value fetched from Firebase and the saved additive scene name. The last checks
 * that UnitySerializedDictionary survives a serialize and deserialize round trip, and that a
 * repeated key is resolved by its later entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using LorvaTor;
using Sirenix.Utilities;
using UnityEngine;
using Xunit;
using FirebaseServer = Firebase.RemoteConfig.FirebaseRemoteConfig;

public class SettingsTests : SceneTest
{
	static GameSettings Settings { get { return GlobalConfig<GameSettings>.Instance; } }

	[Fact]
	public void InspectorButtonsWriteAndReadACopyOfTheManifest()
	{
		AdsMediationEditor ads = Settings.AdsMediation;
		// Application.dataPath is pointed at a fresh temporary folder, so every manifest edit
		// lands on a copy of the host project's manifest and not on the project itself.
		Application.dataPath = Directory.CreateTempSubdirectory().FullName;
		string manifest = Path.Combine(Application.dataPath, "Plugins", "Android", "AndroidManifest.xml");
		Directory.CreateDirectory(Path.GetDirectoryName(manifest));
		File.Copy(Path.Combine(Host.DataPath, "Plugins", "Android", "AndroidManifest.xml"), manifest);

		ads.AppLovinSDKKey = "applovin-key";
		ads.SetAppLovinSDKKeyOnManifest();
		ads.AdMobAppId = "admob-id";
		ads.SetAdMobAppIdOnManifest();
		// Both fields are cleared so the fetch calls can only pass by reading the values back out
		// of the manifest.
		ads.AppLovinSDKKey = ads.AdMobAppId = null;
		ads.FetchAppLovinSDKKeyFromManifest();
		ads.FetchAdMobAppIdOnManifest();
		Assert.Equal(("applovin-key", "admob-id"), (ads.AppLovinSDKKey, ads.AdMobAppId));

		Settings.General.BundleIdentifier = "com.studio.renamed";
		Settings.General.UpdatePackageInManifest();
		Assert.Equal("com.studio.renamed", XDocument.Load(manifest).Root.Attribute("package").Value);

		// No element matches this selector, so the save only logs an error and the fetch comes
		// back with no value.
		Utils.SaveAndroidManifestData("value", "android:name='missing'", "android:value");
		Assert.Contains("Error: AndroidManifest: no element matches android:name='missing'", Log);
		Assert.Equal("", Utils.FetchAndroidManifestData("android:name='missing'", "android:value"));
	}

	[Fact]
	public void SettingsShowTheStoreTheStoreDataTheFirebaseValueAndTheChosenScene()
	{
		// The fake Firebase server has to be set before any time passes, so the fetch during
		// startup sees "2" and MaxContinueAmount reads it as the integer 2.
		FirebaseServer.Server = new Dictionary<string, object> { { "MaxContinueAmount", "2" } };
		Run("wait 0.1");
		Settings.About.GooglePlayId = "com.studio.game";
		Settings.About.OpenAppStoreURL();
		Assert.Contains("OpenURL: market://details?id=com.studio.game", Log);
		Assert.Equal("com.studio.example.darts", Settings.About.PelteNixList[1].AndroidStoreId);
		Assert.Equal(2, Settings.AdsMediation.MaxContinueAmount);
		Settings.SceneSelection.AdditiveSceneObj = new Object { name = "Level 2" };
		// saveAdditiveSceneName is non-public, so reflection calls it; it copies the assigned
		// object's name into AdditiveScene.
		typeof(SceneSelectionEditor).GetMethod("saveAdditiveSceneName", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Settings.SceneSelection, null);
		Assert.Equal("Level 2", Settings.SceneSelection.AdditiveScene);
	}

	class ScoreDictionary : UnitySerializedDictionary<string, int>
	{
	}

	[Fact]
	public void SerializedDictionaryRoundTripsAndALaterDuplicateKeyWins()
	{
		ScoreDictionary scores = new ScoreDictionary { { "a", 1 }, { "b", 2 } };
		ISerializationCallbackReceiver receiver = scores;
		// OnBeforeSerialize fills the serialized list, then Clear empties the dictionary, so
		// OnAfterDeserialize has to rebuild both entries from that list alone.
		receiver.OnBeforeSerialize();
		scores.Clear();
		receiver.OnAfterDeserialize();
		Assert.Equal(new Dictionary<string, int> { { "a", 1 }, { "b", 2 } }, scores);

		// This reaches the private serializedKeyValues list, then copies its first entry (key "a")
		// with Value set to 9 and appends it, so key "a" appears twice and the later 9 replaces 1
		// instead of causing a failure.
		System.Collections.IList serialized = (System.Collections.IList)typeof(UnitySerializedDictionary<string, int>).GetField("serializedKeyValues", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scores);
		object duplicate = serialized[0];
		duplicate.GetType().GetField("Value").SetValue(duplicate, 9);
		serialized.Add(duplicate);
		receiver.OnAfterDeserialize();
		Assert.Equal(9, scores["a"]);
	}
}
