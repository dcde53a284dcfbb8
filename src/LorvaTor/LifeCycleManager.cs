/*
 * Keeps the attachers sorted by execution order and hands each event to those that implement its
 * interface. Register and Unregister maintain the sorted list. Every public On method funnels into
 * raise, whose in-delivery guard is keyed by the caller's member name. Start raises app launch
 * once, Update raises the update event each frame, and OnInit_Init goes on to deliver the core
 * loop's Awake and then its Start. A different event nested inside a delivery runs normally; only
 * the same event is cut short.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvaTor
{
    /// <summary>
    /// Delivers each event to the enabled attachers that implement its interface, lowest execution
    /// order first (ties in the order they came). An event raised again while it is being
    /// delivered returns at once, so an attacher may raise the event it implements.
    /// </summary>
    public class LifeCycleManager : Singleton<LifeCycleManager>
    {
        #region Members
        /// <summary>
        /// Sorted by Order, ascending; entries with equal order keep their registration order.
        /// </summary>
        private readonly List<(LifeCycleAttacher Attacher, int Order)> m_Attachers = new List<(LifeCycleAttacher, int)>();
        /// <summary>
        /// Names of the events being delivered right now; a name stays in the set only for the span
        /// of its raise.
        /// </summary>
        private readonly HashSet<string> m_EventsInDelivery = new HashSet<string>();
        #endregion

        #region Registration
        public void Register(LifeCycleAttacher i_Attacher, int i_ExecutionOrder)
        {
            // Removing first means that registering again moves the attacher to its new place
            // instead of listing it twice.
            Unregister(i_Attacher);
            // Inserts before the first strictly greater order, so ties go after existing equals:
            // with orders [0, 0, 5], a new 0 gets index 2, after both zeros; a new 10 finds none
            // (-1) and is appended.
            int index = m_Attachers.FindIndex(attacher => attacher.Order > i_ExecutionOrder);
            m_Attachers.Insert(index < 0 ? m_Attachers.Count : index, (i_Attacher, i_ExecutionOrder));
        }

        public void Unregister(LifeCycleAttacher i_Attacher)
        {
            m_Attachers.RemoveAll(attacher => attacher.Attacher == i_Attacher);
        }

        /// <summary>
        /// CallerMemberName fills in the calling method's name, such as "OnGame_Start", or "Update"
        /// for the per-frame call, so each public method guards itself under its own name.
        /// </summary>
        private void raise<T>(Action<T> i_Event, [CallerMemberName] string i_EventName = null)
        {
            // Add returns false while this name is already in delivery, so a listener that raises
            // the same event again gets an immediate return instead of recursion.
            if (!m_EventsInDelivery.Add(i_EventName))
                return;
            try
            {
                // Iterating a snapshot lets listeners register or unregister during delivery. One
                // that unregisters before its turn is skipped by the Contains check, and one
                // registered mid-delivery waits for the next event.
                foreach (var attacher in m_Attachers.ToArray())
                {
                    if (attacher.Attacher is T listener && m_Attachers.Contains(attacher))
                        i_Event(listener);
                }
            }
            finally
            {
                // Runs even when a listener throws, so the event can be raised again afterward;
                // listeners after the one that threw miss that delivery.
                m_EventsInDelivery.Remove(i_EventName);
            }
        }
        #endregion

        #region Unity
        private void Start()
        {
            OnInit_AppLaunch();
        }

        private void Update()
        {
            raise<IUpdateEvents>(listener => listener.OnUpdate_Update());
        }
        #endregion

        #region Initialization
        public void OnInit_AppLaunch() { raise<IInitializationEvents>(listener => listener.OnInit_AppLaunch()); }

        /// <summary>
        /// Once delivered, starts the core loop.
        /// </summary>
        public void OnInit_Init()
        {
            raise<IInitializationEvents>(listener => listener.OnInit_Init());
            // Awake and then Start, each a full delivery to every core-loop listener before the
            // next begins; GameManager's Start handler resets the game.
            OnCoreLoop_Awake();
            OnCoreLoop_Start();
        }
        #endregion

        #region CoreLoop
        public void OnCoreLoop_Awake() { raise<ICoreLoopEvents>(listener => listener.OnCoreLoop_Awake()); }
        public void OnCoreLoop_Start() { raise<ICoreLoopEvents>(listener => listener.OnCoreLoop_Start()); }
        public void OnCoreLoop_End() { raise<ICoreLoopEvents>(listener => listener.OnCoreLoop_End()); }
        public void OnCoreLoop_Reset() { raise<ICoreLoopEvents>(listener => listener.OnCoreLoop_Reset()); }
        #endregion

        #region GameLoop
        public void OnGame_ModeSelection(eGameMode i_GameMode) { raise<IGameLoopEvents>(listener => listener.OnGame_ModeSelection(i_GameMode)); }
        public void OnGame_Start() { raise<IGameLoopEvents>(listener => listener.OnGame_Start()); }
        public void OnGame_Reset() { raise<IGameLoopEvents>(listener => listener.OnGame_Reset()); }
        public void OnGame_Pause() { raise<IGameLoopEvents>(listener => listener.OnGame_Pause()); }
        public void OnGame_UnPause() { raise<IGameLoopEvents>(listener => listener.OnGame_UnPause()); }
        public void OnGame_Continue() { raise<IGameLoopEvents>(listener => listener.OnGame_Continue()); }
        public void OnGame_OnGamePreOver() { raise<IGameLoopEvents>(listener => listener.OnGame_OnGamePreOver()); }
        public void OnGame_OnGameOver() { raise<IGameLoopEvents>(listener => listener.OnGame_OnGameOver()); }
        #endregion

        #region Ads
        public void OnAds_BannerShown(string i_AdNetwork, bool i_Success) { raise<IAdsEvents>(listener => listener.OnAds_BannerShown(i_AdNetwork, i_Success)); }
        public void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success) { raise<IAdsEvents>(listener => listener.OnAds_InterstitialShown(i_AdNetwork, i_Success)); }
        public void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success) { raise<IAdsEvents>(listener => listener.OnAds_RewardVideoShown(i_AdNetwork, i_Success)); }
        #endregion

        #region Scenes
        public void OnScene_Loaded(Scene i_Scene, LoadSceneMode i_LoadSceneMode) { raise<ISceneEvents>(listener => listener.OnScene_Loaded(i_Scene, i_LoadSceneMode)); }
        public void OnScene_UnLoaded(Scene i_Scene) { raise<ISceneEvents>(listener => listener.OnScene_UnLoaded(i_Scene)); }
        #endregion

        #region RemoteSettings
        public void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings, RemoteSettingsUpdateState i_RemoteState)
        {
            raise<IRemoteSettingsEvents>(listener => listener.OnRemote_SettingsUpdate(i_GameRemoteSettings, i_RemoteState));
        }

        public void OnRemote_FirebaseUpdate(FirebaseRemoteConfig i_FirebaseRemoteSettings, bool i_UpdateResult)
        {
            raise<IRemoteSettingsEvents>(listener => listener.OnRemote_FirebaseUpdate(i_FirebaseRemoteSettings, i_UpdateResult));
        }
        #endregion
    }
}
