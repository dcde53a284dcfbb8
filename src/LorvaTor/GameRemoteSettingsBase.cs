/*
 * Exposes game flags and counters that come from a local default until the remote service has
 * delivered server data, and from the server after that, under a key equal to the property name.
 * Each setting pairs a serialized private default with a read-only public property, placed side by
 * side so the inspector shows the default next to the value the game currently sees. The
 * properties keep no cached copy. Every read goes through one of the protected getters, which
 * check the static flag RemoteSettingsManager sets when its completion event reports a server
 * update, so a property can return different values before and after that event.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Subclasses can add settings by following the same pattern: a serialized default, plus a
    /// property that calls a protected getter with a new key.
    /// </summary>
    public class GameRemoteSettingsBase
    {
        #region Parameters

        /// <summary>
        /// The run of spaces in the title pushes the "Default | Remote" caption over the two
        /// columns. The 60 fixes the width of the default column, and only this first group carries
        /// the title.
        /// </summary>
        [HorizontalGroup("IsDebugEnabled", 60, Title = "                               Default | Remote"), OdinSerialize, LabelText("IsDebugEnabled")] private bool m_IsDebugEnabledDefault = true;
        /// <summary>
        /// Example: before any server update this returns true, from the default. Once a server
        /// update has arrived that carries IsDebugEnabled as false, it returns false.
        /// </summary>
        [HorizontalGroup("IsDebugEnabled"), ShowInInspector, ReadOnly, HideLabel] public bool IsDebugEnabled => GetRemoteBoolValue("IsDebugEnabled", m_IsDebugEnabledDefault);

        [HorizontalGroup("IsAdsEnabled", 60), OdinSerialize, LabelText("IsAdsEnabled")] private bool m_IsAdsEnabledDefault = true;
        [HorizontalGroup("IsAdsEnabled"), ShowInInspector, ReadOnly, HideLabel] public bool IsAdsEnabled => GetRemoteBoolValue("IsAdsEnabled", m_IsAdsEnabledDefault);

        [HorizontalGroup("IsAdsDebugEnabled", 60), OdinSerialize, LabelText("IsAdsDebugEnabled")] private bool m_IsAdsDebugEnabledDefault = false;
        [HorizontalGroup("IsAdsDebugEnabled"), ShowInInspector, ReadOnly, HideLabel] public bool IsAdsDebugEnabled => GetRemoteBoolValue("IsAdsDebugEnabled", m_IsAdsDebugEnabledDefault);

        [HorizontalGroup("IsFPSVisible", 60), OdinSerialize, LabelText("IsFPSVisible")] private bool m_IsFPSVisibleDefault = false;
        [HorizontalGroup("IsFPSVisible"), ShowInInspector, ReadOnly, HideLabel] public bool IsFPSVisible => GetRemoteBoolValue("IsFPSVisible", m_IsFPSVisibleDefault);

        [HorizontalGroup("IsInterstitialEnabled", 60), OdinSerialize, LabelText("IsInterstitialEnabled")] private bool m_IsInterstitialEnabledDefault = false;
        [HorizontalGroup("IsInterstitialEnabled"), ShowInInspector, ReadOnly, HideLabel] public bool IsInterstitialEnabled => GetRemoteBoolValue("IsInterstitialEnabled", m_IsInterstitialEnabledDefault);

        [HorizontalGroup("IsBannerEnabled", 60), OdinSerialize, LabelText("IsBannerEnabled")] private bool m_IsBannerEnabledDefault = false;
        [HorizontalGroup("IsBannerEnabled"), ShowInInspector, ReadOnly, HideLabel] public bool IsBannerEnabled => GetRemoteBoolValue("IsBannerEnabled", m_IsBannerEnabledDefault);

        [HorizontalGroup("IsVideosEnabled", 60), OdinSerialize, LabelText("IsVideosEnabled")] private bool m_IsVideosEnabledDefault = true;
        [HorizontalGroup("IsVideosEnabled"), ShowInInspector, ReadOnly, HideLabel] public bool IsVideosEnabled => GetRemoteBoolValue("IsVideosEnabled", m_IsVideosEnabledDefault);

        [HorizontalGroup("IsContinueAllowed", 60), OdinSerialize, LabelText("IsContinueAllowed")] private bool m_IsContinueAllowedDefault = true;
        [HorizontalGroup("IsContinueAllowed"), ShowInInspector, ReadOnly, HideLabel] public bool IsContinueAllowed => GetRemoteBoolValue("IsContinueAllowed", m_IsContinueAllowedDefault);

        [HorizontalGroup("IsShowInterstitialOnLaunch", 60), OdinSerialize, LabelText("IsShowInterstitialOnLaunch")] private bool m_IsShowInterstitialOnLaunch = false;
        [HorizontalGroup("IsShowInterstitialOnLaunch"), ShowInInspector, ReadOnly, HideLabel] public bool IsShowInterstitialOnLaunch => GetRemoteBoolValue("IsShowInterstitialOnLaunch", m_IsShowInterstitialOnLaunch);

        [HorizontalGroup("InterstitialGameOverCounter", 60), OdinSerialize, LabelText("InterstitialGameOverCounter")] private int m_InterstitialGameOverCounter = 6;
        /// <summary>
        /// An int read through the same gate, so with no server data it stays at 6.
        /// </summary>
        [HorizontalGroup("InterstitialGameOverCounter"), ShowInInspector, ReadOnly, HideLabel] public int InterstitialGameOverCounter => GetRemoteIntValue("InterstitialGameOverCounter", m_InterstitialGameOverCounter);

        /// <summary>
        /// Stays at the int default of 0 unless it is set in the inspector, and the remote key is
        /// read with that same fallback.
        /// </summary>
        [HorizontalGroup("UnityIdAndroid", 60), OdinSerialize, LabelText("UnityIdAndroid")] private int m_UnityIdAndroid;
        [HorizontalGroup("UnityIdAndroid"), ShowInInspector, ReadOnly, HideLabel] public int UnityIdAndroid => GetRemoteIntValue("UnityIdAndroid", m_UnityIdAndroid);

        [HorizontalGroup("UnityIdIOS", 60), OdinSerialize, LabelText("UnityIdIOS")] private int m_UnityIdIOS;
        [HorizontalGroup("UnityIdIOS"), ShowInInspector, ReadOnly, HideLabel] public int UnityIdIOS => GetRemoteIntValue("UnityIdIOS", m_UnityIdIOS);

        [HorizontalGroup("IsAmazingEnabled", 60), OdinSerialize, LabelText("IsAmazingEnabled")] bool m_IsAmazingEnabled;
        /// <summary>
        /// When this reads true, RemoteSettingsManager quits the application right after it passes
        /// the settings to listeners.
        /// </summary>
        [HorizontalGroup("IsAmazingEnabled"), ShowInInspector, ReadOnly, HideLabel] public bool IsAmazingEnabled => GetRemoteBoolValue("IsAmazingEnabled", m_IsAmazingEnabled);
        #endregion

        #region Class

        /// <summary>
        /// Returns the default whenever the last completion did not come from the server, so the
        /// remote service is only consulted after a server update. After that,
        /// RemoteSettings.GetBool falls back to the same default when the key is absent.
        /// </summary>
        protected bool GetRemoteBoolValue(string i_Key, bool i_DefaultValue)
        {
            if (!RemoteSettingsManager.s_WasLastUpdatedFromServer)
                return i_DefaultValue;
            return RemoteSettings.GetBool(i_Key, i_DefaultValue);
        }
        /// <summary>
        /// Same gate as the bool getter, reading an int instead.
        /// </summary>
        protected int GetRemoteIntValue(string i_Key, int i_DefaultValue)
        {
            if (!RemoteSettingsManager.s_WasLastUpdatedFromServer)
                return i_DefaultValue;

            return RemoteSettings.GetInt(i_Key, i_DefaultValue);
        }
        /// <summary>
        /// Same gate again, reading a string.
        /// </summary>
        protected string GetRemoteStringValue(string i_Key, string i_DefaultValue)
        {
            if (!RemoteSettingsManager.s_WasLastUpdatedFromServer)
                return i_DefaultValue;

            return RemoteSettings.GetString(i_Key, i_DefaultValue);
        } 
        #endregion
    }
}
