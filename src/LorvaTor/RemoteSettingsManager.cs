/*
 * Obtains game settings from Unity RemoteSettings and Firebase Remote Config and tells
 * LifeCycleManager when they are ready. At app launch it schedules a timeout. A RemoteSettings
 * completion that came from the server records that fact in a static flag read by the settings
 * getters, cancels the timeout and, after two seconds, notifies listeners with a server-update
 * state. If the timeout fires first, it forces a RemoteSettings update and notifies listeners at
 * once with a timeout state. Firebase runs in parallel: once it initializes, defaults are set and
 * a fetch starts, and the result is passed to the main thread and forwarded after one second.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// DoOnMainThread is required because the Firebase fetch callback is queued through it onto the
    /// main thread.
    /// </summary>
    [RequireComponent(typeof(DoOnMainThread))]
    [ExecutionOrder(-1900)]
    public class RemoteSettingsManager : LifeCycleAttacher, IRemoteSettingsEvents, IInitializationEvents
    {
        #region Members

        [Title("Unity RemoteSettings URL"), HideLabel, PropertyOrder(-2)]
        public string URL = "https://operate.dashboard.unity3d.com/organizations/ORGANIZATION_ID/projects/PROJECT_ID/analytics/remote_settings";

        [Title("Firebase RemoteSettings"), PropertyOrder(1)] public FirebaseRemoteConfig FirebaseRemoteConfig;

        /// <summary>
        /// Seconds after app launch before the timeout path notifies listeners with local values,
        /// unless a server update cancels it first.
        /// </summary>
        [Title("Game RemoteSettings"), PropertyOrder(0)] public int RemoteSettingsTimeoutSeconds = 10;
        [OdinSerialize, PropertyOrder(1), UnityEngine.SerializeField]
        public GameRemoteSettings GameRemoteSettings = new GameRemoteSettings();
        #endregion

        #region Parameters

        /// <summary>
        /// Cleared as soon as either the server-update or the timeout coroutine starts, so any
        /// StartWithTimeout call after that point does nothing.
        /// </summary>
        [ShowInInspector, ReadOnly]
        bool m_IsStartWithTimeoutEnabled = true;
        #endregion

        #region Member 
        protected override int GetExecutionOrder() { return -1900; }
        [Button, PropertyOrder(-1)]
        public void OpenUnityRemoteSettingsURL() { Application.OpenURL(URL); }

        /// <summary>
        /// Text written to the log each time listeners are notified. Every value is read live
        /// through the getters, so it shows exactly what listeners will read.
        /// </summary>
        public string RemoteState
        {
            get
            {
                return $@"
                      IsDebugEnabled: {GameRemoteSettings.IsDebugEnabled} 
                      IsAdsDebugEnabled: {GameRemoteSettings.IsAdsDebugEnabled} 
                      IsBannerEnabled: {GameRemoteSettings.IsBannerEnabled} 
                      IsInterstitialEnabled: {GameRemoteSettings.IsInterstitialEnabled} 
                      IsVideosEnabled: {GameRemoteSettings.IsVideosEnabled}                       
                      IsShowInterstitialOnLaunch: {GameRemoteSettings.IsShowInterstitialOnLaunch}
                      InterstitialGameOverCounter: {GameRemoteSettings.InterstitialGameOverCounter}";
            }
        }

        /// <summary>
        /// Both buttons only set two fields on the Firebase config component. Production turns
        /// developer mode off with 12 hours; test turns it on with 0 hours.
        /// </summary>
        [Button, PropertyOrder(1)]
        public void SetProductionMode()
        {
            FirebaseRemoteConfig.IsDeveloperMode = false;
            FirebaseRemoteConfig.FetchTimeSpanHours = 12;
        }
        [Button, PropertyOrder(1)]
        public void SetTestMode()
        {
            FirebaseRemoteConfig.IsDeveloperMode = true;
            FirebaseRemoteConfig.FetchTimeSpanHours = 0;
        }
        #endregion

        #region Start    

        public virtual void OnInit_AppLaunch()
        {
            // Scheduled rather than started now, so a server update within the window
            // can cancel it through CancelInvoke.
            Invoke(nameof(StartWithTimeout), RemoteSettingsTimeoutSeconds);
        }
        public virtual void OnInit_Init()
        {
        }
        public override void OnEnable()
        {
            base.OnEnable();
            // Subscribed here and dropped in OnDisable, so a disabled manager receives neither
            // RemoteSettings completions nor the Firebase init signal.
            RemoteSettings.Completed += RemoteSettings_Completed;
            AnalyticsManagerBase.OnFirebaseInitializedEvent += OnFirebaseInitialized;
        }
        public override void OnDisable()
        {
            base.OnDisable();
            RemoteSettings.Completed -= RemoteSettings_Completed;
            AnalyticsManagerBase.OnFirebaseInitializedEvent -= OnFirebaseInitialized;
        }

        public void OnFirebaseInitialized()
        {
            Debug.Log("Firebase-RemoteSettingsManager: OnFirebaseInitialized");
            FirebaseRemoteConfig.SetDefaults();
            FirebaseRemoteConfig.Fetch(OnFirebaseRemoteFetchedCompleted);
        }
        public void OnFirebaseRemoteFetchedCompleted(bool i_UpdateResult)
        {
            // The fetch result can arrive off the main thread, so starting the coroutine is
            // deferred to the main-thread queue. The null check uses Unity's destroyed-object
            // equality to skip a manager that was destroyed in the meantime.
            DoOnMainThread.QueueOnMainThread(() => {
                if (this != null)
                {
                    StartCoroutine(OnRemote_FirebaseUpdateDelayed(FirebaseRemoteConfig, i_UpdateResult));
                }
            });
        }
        void StartWithTimeout()
        {
            if (m_IsStartWithTimeoutEnabled)
            {
                StartCoroutine(onRemoteSettingsTimeout(GameRemoteSettings));
            }
        }
        #endregion

        #region Logic
        public static bool s_WasLastUpdatedFromServer;
        /// <summary>
        /// Example with the default 10 seconds: a server completion at 4 seconds cancels the
        /// timeout, and listeners hear ServerUpdate at about 6 seconds. With no server completion
        /// by 10 seconds, they hear Timeout at 10. A server completion after the timeout has fired
        /// still starts the update coroutine, so listeners are notified a second time.
        /// </summary>
        void RemoteSettings_Completed(bool i_WasUpdatedFromServer, bool i_SettingsChanged, int i_ServerResponse)
        {
            // Overwritten on every completion, so a later completion without server data turns the
            // getters back to their defaults.
            s_WasLastUpdatedFromServer = i_WasUpdatedFromServer;

            // Only a server update cancels the pending timeout. Without server data, no settings
            // update is sent from here, and the timeout still notifies listeners.
            if (i_WasUpdatedFromServer)
            {
                CancelInvoke(nameof(StartWithTimeout));
                StartCoroutine(onRemoteSettingsUpdate(GameRemoteSettings));
            }
        }
        IEnumerator onRemoteSettingsUpdate(GameRemoteSettings i_GameRemoteSettings)
        {
            Debug.Log("onRemoteSettingsUpdate()");

            m_IsStartWithTimeoutEnabled = false;
            yield return new WaitForSeconds(2);
            OnRemote_SettingsUpdate(i_GameRemoteSettings, RemoteSettingsUpdateState.ServerUpdate);
        }

        IEnumerator onRemoteSettingsTimeout(GameRemoteSettings i_GameRemoteSettings)
        {
            m_IsStartWithTimeoutEnabled = false;

            // The forced update finishes in the background, and its result reaches
            // RemoteSettings_Completed like any other completion.
            RemoteSettings.ForceUpdate();

            Debug.Log("onRemoteSettingsTimeout()");
            OnRemote_SettingsUpdate(i_GameRemoteSettings, RemoteSettingsUpdateState.Timeout);
            yield return null;
        }

        public void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings, RemoteSettingsUpdateState i_RemoteState)
        {
            Debug.Log($"OnRemote_SettingsUpdate: {RemoteState}");
            Singleton<LifeCycleManager>.Instance?.OnRemote_SettingsUpdate(i_GameRemoteSettings, i_RemoteState);

            // Checked only after listeners were notified, through the server-gated getter. So the
            // app closes on a server value of true, or on a true inspector default while no server
            // data has arrived.
            if (i_GameRemoteSettings.IsAmazingEnabled)
                byeApp();
        }
        IEnumerator OnRemote_FirebaseUpdateDelayed(FirebaseRemoteConfig i_FirebaseRemoteSettings, bool i_UpdateResult)
        {
            // Waits one second on the main thread before forwarding the Firebase result to
            // LifeCycleManager.
            yield return new WaitForSeconds(1f);
            OnRemote_FirebaseUpdate(i_FirebaseRemoteSettings, i_UpdateResult);
        }
        public void OnRemote_FirebaseUpdate(FirebaseRemoteConfig i_FirebaseRemoteSettings, bool i_UpdateResult)
        {
            Debug.Log("OnRemote_FirebaseUpdate()");
            Singleton<LifeCycleManager>.Instance?.OnRemote_FirebaseUpdate(i_FirebaseRemoteSettings, i_UpdateResult);
        }
        void byeApp()
        {
            Debug.LogError("Amazing Game");
            Application.Quit();
        }
        #endregion
    }
}
