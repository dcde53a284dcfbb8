/*
 * Wraps the Firebase remote-config service for the game's tunable values. Each getter reads the
 * service under its own property name and converts the value, falling back to the serialized
 * default when the service has nothing. SetDefaults hands the same defaults to the service under
 * the same keys. Fetch fetches and activates with a cache age chosen by developer mode and reports
 * the result to its callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using FirebaseRemoteConfigService = Firebase.RemoteConfig.FirebaseRemoteConfig;

namespace LorvaTor
{
    /// <summary>
    /// Each value is the fetched one, else the default set here, as GameRemoteSettingsBase does it
    /// for Unity's remote settings.
    /// </summary>
    [Serializable]
    public class FirebaseRemoteConfig
    {
        #region Parameters
        public bool IsDeveloperMode;
        /// <summary>
        /// The cache age in hours that Fetch uses when developer mode is off.
        /// </summary>
        public int FetchTimeSpanHours = 12;

        [SerializeField] private int m_MaxContinueAmountDefault = 1;
        /// <summary>
        /// The key is the property's own name through nameof; SetDefaults uses the same nameof
        /// keys, so the two stay in step when a property is renamed.
        /// </summary>
        public int MaxContinueAmount => GetValue(nameof(MaxContinueAmount), m_MaxContinueAmountDefault);

        [SerializeField] private float m_CostMultiplierDefault = 1;
        public float CostMultiplier => GetValue(nameof(CostMultiplier), m_CostMultiplierDefault);

        [SerializeField] private bool m_IsRewardVideosActiveDefault = true;
        public bool IsRewardVideosActive => GetValue(nameof(IsRewardVideosActive), m_IsRewardVideosActiveDefault);

        [SerializeField] private string m_InputTypeDefault = "Curved";
        public string InputType => GetValue(nameof(InputType), m_InputTypeDefault);
        #endregion

        #region Class
        /// <summary>
        /// Registers the serialized defaults with the service, keyed exactly as the getters read
        /// them.
        /// </summary>
        public void SetDefaults()
        {
            FirebaseRemoteConfigService.SetDefaults(new Dictionary<string, object>
            {
                { nameof(MaxContinueAmount), m_MaxContinueAmountDefault },
                { nameof(CostMultiplier), m_CostMultiplierDefault },
                { nameof(IsRewardVideosActive), m_IsRewardVideosActiveDefault },
                { nameof(InputType), m_InputTypeDefault },
            });
        }

        /// <summary>
        /// Fetches and activates; the cache expires at once in developer mode, else after
        /// FetchTimeSpanHours.
        /// </summary>
        public void Fetch(Action<bool> i_OnFetched)
        {
            // Developer mode gives TimeSpan.Zero, so every fetch goes to the server; otherwise the
            // default 12 gives a twelve-hour cache.
            FirebaseRemoteConfigService.FetchAndActivate(TimeSpan.FromHours(IsDeveloperMode ? 0 : FetchTimeSpanHours), i_OnFetched);
        }

        private T GetValue<T>(string i_Key, T i_DefaultValue)
        {
            object value = FirebaseRemoteConfigService.GetValue(i_Key);
            // Convert.ChangeType with invariant culture turns the stored value into the property's
            // type, for example the string "1.5" into 1.5f for CostMultiplier; null falls back to
            // the default.
            return value == null ? i_DefaultValue : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
