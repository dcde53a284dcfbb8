/*
 * Loads the game's main scene additively at startup and drives the life-cycle manager's init and
 * end steps around that load and unload. Start either loads the scene named in GameSettings, or,
 * in simulate mode, triggers init without loading anything. When the load finishes, its callback
 * makes the scene active and then triggers init. Loads and unloads run as coroutines that report
 * each finished step to LifeCycleManager before calling the caller's callback. A reload chains the
 * unload, the end step and a fresh load, in that order.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace LorvaTor
{
    [ExecutionOrder(-1)]
    public abstract class GameSceneManagerBase : LifeCycleAttacher, ISceneEvents
    {
        [ShowInInspector]
        public string MainScene { get { return GameSettings.Instance.SceneSelection.AdditiveScene; } }

        public bool IsSceneDebuggingEnabled; public bool IsOnlySimulateLoad;

        protected override int GetExecutionOrder() { return -1; }
        #region Logic
        /// <summary>
        /// When the scene name is empty, LoadMainScene only logs, so init is never triggered on
        /// that path.
        /// </summary>
        void Start()
        {
            if (!IsOnlySimulateLoad)
                LoadMainScene();
            else
                Singleton<LifeCycleManager>.Instance.OnInit_Init();
        }

        [BoxGroup("Debug"), Button]
        public void LoadMainScene()
        {
            // A null or empty name ends here. An error is logged only when debugging is on, but
            // the critical analytics event is sent either way.
            if (!string.IsNullOrEmpty(MainScene))
            {
                LoadScene(MainScene, LoadSceneMode.Additive, false, OnMainSceneLoaded);
            }
            else
            {
                if (IsSceneDebuggingEnabled)
                    Debug.LogErrorFormat("{0}: {1}, MainScene is Null", gameObject.name, nameof(LoadMainScene));
                AnalyticsManager.LogEventCritical("MainScene is Null", eSecondaryVariables.None.ToString());
            }
        }
        void OnMainSceneLoaded()
        {
            // Runs only after the load coroutine has finished, because GetSceneByName finds only
            // loaded scenes. Objects created afterwards then go into the main scene.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(MainScene));
            Singleton<LifeCycleManager>.Instance.OnInit_Init();
        }

        [Button, BoxGroup("Debug")]
        public void UnLoadMainScene()
        {
            // Passes false for async, so the end step and the callback run in the same frame the
            // unload is requested, without waiting for it to complete.
            UnLoadScene(MainScene, false, OnMainSceneUnloaded);
        }

        void OnMainSceneUnloaded()
        {
            Singleton<LifeCycleManager>.Instance.OnCoreLoop_End();
        }

        [BoxGroup("Debug"), Button]
        public void ReloadMainScene()
        {
            if (IsSceneDebuggingEnabled) Debug.LogErrorFormat("SCENE RELOAD STARTED: {0}", MainScene);
            // Stops every running DOTween tween before the scene's objects are unloaded.
            DOTween.KillAll();
            // The load waits for the unload to finish, so the lookup by name cannot find the old scene.
            UnLoadScene(MainScene, true, () => { OnMainSceneUnloaded(); LoadMainScene(); });
        }

        #region Load

        protected void LoadScene(string i_SceneName, LoadSceneMode i_LoadSceneMode, bool i_IsAsync, Action i_OnSceneLoadedCallback = null)
        {
            if (IsSceneDebuggingEnabled) Debug.LogErrorFormat("SCENE LOADED STARTED: {0}", i_SceneName);
            StartCoroutine(LoadSceneCoroutine(i_SceneName, i_LoadSceneMode, i_IsAsync, i_OnSceneLoadedCallback));
        }
        IEnumerator LoadSceneCoroutine(string i_SceneName, LoadSceneMode i_LoadSceneMode, bool i_IsAsync, Action i_OnSceneLoadedCallback = null)
        {
            if (i_IsAsync)
            {
                var ao = SceneManager.LoadSceneAsync(i_SceneName, i_LoadSceneMode);
                // Polls once per frame until the async operation reports done.
                while (!ao.isDone)
                {
                    yield return null;
                }
            }
            else
            {
                // A synchronous LoadScene completes on the next frame, which is why one frame is
                // yielded before the scene is looked up by name.
                SceneManager.LoadScene(i_SceneName, i_LoadSceneMode);
                yield return null;
            }

            // Listeners are told first and the caller's callback runs after. For the main scene,
            // that callback sets the active scene and starts init.
            OnScene_Loaded(SceneManager.GetSceneByName(i_SceneName), i_LoadSceneMode);
            i_OnSceneLoadedCallback.InvokeSafe();
        }
        #endregion

        #region LoadEvents
        public void OnScene_Loaded(Scene i_Scene, LoadSceneMode i_LoadSceneMode)
        {
            Singleton<LifeCycleManager>.Instance.OnScene_Loaded(i_Scene, i_LoadSceneMode);
            if (IsSceneDebuggingEnabled) Debug.LogErrorFormat("SCENE LOADED FINISHED: {0}", i_Scene.name);
        }
        #endregion

        #region UnLoad        
        protected void UnLoadScene(string i_SceneName, bool i_IsAsync, Action i_OnSceneUnLoadedCallback = null)
        {
            if (IsSceneDebuggingEnabled) Debug.LogErrorFormat("SCENE UNLOADED STARTED: {0}", i_SceneName);
            StartCoroutine(UnLoadSceneCoroutine(i_SceneName, i_IsAsync, i_OnSceneUnLoadedCallback));
        }

        IEnumerator UnLoadSceneCoroutine(string i_SceneName, bool i_IsAsync, Action i_OnSceneUnLoadedCallback = null)
        {
            // The unload is always started asynchronously; i_IsAsync only decides whether the
            // coroutine waits for it to finish.
            var ao = SceneManager.UnloadSceneAsync(i_SceneName);
            if (i_IsAsync)
            {
                while (!ao.isDone)
                {
                    yield return null;
                }
            }

            OnScene_UnLoaded(SceneManager.GetSceneByName(i_SceneName));
            i_OnSceneUnLoadedCallback.InvokeSafe();
            yield return null;
        }
        #endregion

        #region UnloadEvents

        public void OnScene_UnLoaded(Scene i_Scene)
        {
            if (IsSceneDebuggingEnabled) Debug.LogErrorFormat("SCENE UNLOADED FINISHED: {0}", i_Scene.name);
            Singleton<LifeCycleManager>.Instance.OnScene_UnLoaded(i_Scene);
        }
        #endregion

        #endregion

    }
}
