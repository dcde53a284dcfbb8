using UnityEngine;
using System;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using LorvaTor;

/// <summary>
/// Main scriptable instantiated asset.
/// </summary>
[CreateAssetMenu(fileName = "GameSettings")]
[GlobalConfig("Assets/Project Specific Folders/Resources", UseAsset = true)]
public class GameSettings : GlobalConfig<GameSettings>
{
	#region Properties
	/// <summary>
	/// Scene Selection, General Tab.
	/// </summary>
	[OdinSerialize, HideLabel, HideReferenceObjectPicker][ShowInInspector][TabGroup("General")] public SceneSelectionEditor SceneSelection = new SceneSelectionEditor();

	/// <summary>
	/// General Tab.
	/// </summary>
	[OdinSerialize, HideLabel, HideReferenceObjectPicker][ShowInInspector][TabGroup("General")] public GeneralEditor General = new GeneralEditor();

	/// <summary>
	/// Screenshots Tab.
	/// </summary>
	[OdinSerialize, HideLabel, HideReferenceObjectPicker][ShowInInspector][TabGroup("Screenshots")] public ScreenshotsEditor Screenshots = new ScreenshotsEditor();

	/// <summary>
	/// Ads Tab.
	/// </summary>
	[OdinSerialize, HideLabel, HideReferenceObjectPicker][ShowInInspector][TabGroup("Ads Mediation")] public AdsMediationEditor AdsMediation = new AdsMediationEditor();

	/// <summary>
	/// Remote Options Tab.
	/// </summary>
	[OdinSerialize, HideLabel, HideReferenceObjectPicker][ShowInInspector][TabGroup("Remote Settings")] public RemoteSettingsEditor RemoteSettings = new RemoteSettingsEditor();

	/// <summary>
	/// Analytics Tab.
	/// </summary>
	[OdinSerialize, HideLabel, HideReferenceObjectPicker][ShowInInspector][TabGroup("Analytics")] public AnalyticsEditor Analytics = new AnalyticsEditor();

	/// <summary>
	/// About Tab.
	/// </summary>
	[OdinSerialize, HideLabel, HideReferenceObjectPicker][ShowInInspector][TabGroup("About")] public AboutEditor About = new AboutEditor();
	#endregion
}

[Serializable] public class SceneSelectionEditor
{
    [OnValueChanged(nameof(saveAdditiveSceneName), false)]
    [InfoBox("Make sure you've added Index scene to Build Settings!", nameof(IsOnlyOneSceneAddedToBuildSettings), InfoMessageType = InfoMessageType.Error)]
    [SerializeField, Title("Scene Selector")]
    public UnityEngine.Object AdditiveSceneObj;

    [HideInInspector, OdinSerialize, SerializeField]
    public string AdditiveScene;

    public bool IsOnlyOneSceneAddedToBuildSettings()
    {
        return false;
    }

    private void saveAdditiveSceneName()
    {
        if (AdditiveSceneObj != null)
        {
            AdditiveScene = AdditiveSceneObj.name;
        }
    }
}

[Serializable] public class ScreenshotsEditor
{
}

[Serializable] public class GeneralEditor
{
    [Title("General")]
    public bool IsDebugEnabled = false;

    [OnValueChanged(nameof(Save), false)]
    public Sprite Icon;

    [OnValueChanged(nameof(Save), false)]
    public Sprite SplashImage;
    public bool IsMediatorSDKEnabled = true;

    public bool UpdateSplash = true;

    [OnValueChanged(nameof(Save), false)]
    [InlineButton(nameof(UpdatePackageInManifest), "Update Manifest")]
    public string BundleIdentifier;

    [OnValueChanged(nameof(Save), false)]
    public string GameName;

    [OnValueChanged("Save", false)]
    public string BuildVersion;

    [OnValueChanged("Save", false)]
    public int BuildNumber;

    [OnValueChanged(nameof(Save), false)]
    public string SignIOSTeamID = "YOUR_IOS_TEAM_ID";


	#region Signing

    [Title("Build Save Path")]
    [InlineButton(nameof(BrowseSavePath), "Browse")]
    public string BuildSavePath = "D:/Dropbox/Games";


    [OnValueChanged(nameof(SetFacebookAppId), false)]
    public string FacebookAppId;
    [HideInInspector]
    public bool IsFacebookAppIdSave = false;

    [Multiline]
    public string FacebookAppIdNotes;

    public void BrowseSavePath()
    {
    }

    [InfoBox("Make sure to select a key store", "SignAPK")]
    [OnValueChanged(nameof(SetSignAPK), false)]
    public bool SignAPK = false;
    public void SetSignAPK()
    {
    }



    public void UpdatePackageInManifest()
    {
        Utils.UpdateAndroidManifestPackageName(BundleIdentifier);
        SetFacebookAppId();
    }
    private void SetFacebookAppId()
    {
        // Facebook's settings no more used
    }
	#endregion

    private void Save()
    {
    }
}

[Serializable] public class AdsMediationEditor
{
	#region Properties
	[ShowInInspector]
	[Title("AdsMediation")]
	[PropertyOrder(1)]
	public int MaxContinueAmount
	{
		get
		{
			return Singleton<Managers>.Instance.Global.RemoteSettings.FirebaseRemoteConfig.MaxContinueAmount;
		}
	}
	#endregion

	private bool m_IsAdMobAppIdEmpty
	{
        get
        {
            return AdMobAppId == string.Empty;
        }
    }

	#region SDK Versions
	private SDKVersions _SDKVersionsList;

	[Title("SDK")]
	[ShowInInspector]
	[OdinSerialize]
	[SerializeField]
	[InlineEditor(ObjectFieldMode = InlineEditorObjectFieldModes.CompletelyHidden)]
	[PropertyOrder(1)] 
	public SDKVersions SDKVersionsList
	{
		get
		{
			_SDKVersionsList = Resources.Load<SDKVersions>("SDKVersions");
			return _SDKVersionsList;
		}
		set
		{
			_SDKVersionsList = value;
		}
	}

	[Button]
	[PropertyOrder(0)]
	public void SaveSDKVersions()
	{
	}

	private SDKVersions _SDKVersionsListLocal;

	[Title("Local")]
	[ShowInInspector]
	[OdinSerialize]
	[SerializeField]
	[ReadOnly]
	[InlineEditor(ObjectFieldMode = InlineEditorObjectFieldModes.CompletelyHidden)]
	[PropertyOrder(1)] 
	public SDKVersions SDKVersionsListLocal
	{
		get
		{
			_SDKVersionsListLocal = Resources.Load<SDKVersions>("SDKVersionsLocal");
			return _SDKVersionsListLocal;
		}
		set
		{
			_SDKVersionsListLocal = value;
		}
	}
	#endregion

	#region Mediation IDs
	#region Unity
	[PropertyOrder(1)][LabelText("UnityId Android")] public string UnityIDAndroid;
	[PropertyOrder(1)][LabelText("UnityId iOS")] public string UnityIDIOS;
	#endregion

	#region AppLovin
	[PropertyOrder(1)][InlineButton(nameof(FetchAppLovinSDKKeyFromManifest), "Fetch")]
	[LabelText("AppLovin SDK Key")][InlineButton(nameof(SetAppLovinSDKKeyOnManifest), "Set")]
	public string AppLovinSDKKey;

	public void FetchAppLovinSDKKeyFromManifest()
	{
		AppLovinSDKKey = Utils.FetchAndroidManifestData("android:name='applovin.sdk.key'", "android:value");
	}

	public void SetAppLovinSDKKeyOnManifest()
	{
		Utils.SaveAndroidManifestData(AppLovinSDKKey, "android:name='applovin.sdk.key'", "android:value");
	}
	#endregion

	#region AdMob
	[PropertyOrder(1)]
	[LabelText("AdMob AppId")]
	[InfoBox("Must be filled!", "m_IsAdMobAppIdEmpty", InfoMessageType = InfoMessageType.Error)]
	[InlineButton("SetAdMobAppIdOnManifest", "Set"), InlineButton("FetchAdMobAppIdOnManifest", "Fetch")]
	public string AdMobAppId;

	public void FetchAdMobAppIdOnManifest()
	{
		AdMobAppId = Utils.FetchAndroidManifestData("android:name='com.google.android.gms.ads.APPLICATION_ID'", "android:value");
	}

	public void SetAdMobAppIdOnManifest()
	{
		Utils.SaveAndroidManifestData(AdMobAppId, "android:name='com.google.android.gms.ads.APPLICATION_ID'", "android:value");
	}
	#endregion

	#region HeyZap
	[PropertyOrder(1)] public string HeyZapID = "YOUR_HEYZAP_ID";
	#endregion

	#region Iron Source
	[PropertyOrder(1)]
	public string IronSourceAppleID = "None";

	[PropertyOrder(1)]
	public string IronSourceAndroidID = "None";
	#endregion
	
	#endregion
}

[Serializable] public class RemoteSettingsEditor
{
	[ShowInInspector, HideLabel, HideReferenceObjectPicker]
	[InlineEditor]
	[Title("RemoteSettings")]
	[PropertyOrder(2)]
	public RemoteSettingsManager RemoteSettingsManager
	{
		get
		{
			return UnityEngine.Object.FindObjectOfType<RemoteSettingsManager>();
		}
		set
		{
			UnityEngine.Object.FindObjectOfType<RemoteSettingsManager>();
		}
	}
}

[Serializable] public class AnalyticsEditor
{
	#region Properties
	[ShowInInspector][Title("Analytics")][PropertyOrder(3)]
	[OnValueChanged(nameof(setGAv4Params), false)]
	public string AndroidTrackerId
	{
		get
		{
			return m_GAv4 != null ? m_GAv4.androidTrackingCode : string.Empty;
		}

		set
		{
			if (m_GAv4 != null)
				m_GAv4.androidTrackingCode = value;
		}
	}

	[ShowInInspector][OnValueChanged(nameof(setGAv4Params), false)][PropertyOrder(3)]
	public string iOSTrackerId
	{
		get
		{
			return m_GAv4 != null ? m_GAv4.IOSTrackingCode : string.Empty;
		}

		set
		{
			if (m_GAv4 != null)
				m_GAv4.IOSTrackingCode = value;
		}
	}

	[HideInInspector]
	private GoogleAnalyticsV4 m_GAv4
	{
		get
		{
			return UnityEngine.Object.FindObjectOfType<GoogleAnalyticsV4>();
		}
	}
	#endregion

	private void setGAv4Params()
	{

	}

	public void SelectionChanged()
	{

	}
}

[Serializable] public class AboutEditor
{
	[ShowInInspector]
	[OdinSerialize]
	[InlineEditor]
	public StoreData StoreData
	{
		get
		{
			return Resources.Load<StoreData>("StoreData");
		}
		set
		{
			Resources.FindObjectsOfTypeAll<StoreData>()[0] = value;
		}
	}

	public List<PelteNixInfo> PelteNixList{ get { return StoreData.PelteNixList; } }
    [Title("About Info")]
    public string WebsiteLink = "http://www.studio.example/";
    public Sprite WebsiteSprite;
	public string GooglePlayId	= string.Empty;
	public string AppStoreId    = string.Empty;

	public void OpenAppStoreURL()
	{
		Utils.OpenUrlStore(GooglePlayId, AppStoreId);
	}
}
