// The host's console: prints, with the time, the scene, core-loop and remote-settings events that
// LifeCycleManager delivers, as Unity's console would show their effects.
using System.Globalization;
using LorvaTor;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventLog : LifeCycleAttacher, ISceneEvents, ICoreLoopEvents, IRemoteSettingsEvents
{
	static void log(string i_Event)
	{
		Debug.Log(string.Format(CultureInfo.InvariantCulture, "[{0:F2} s] {1}", Time.time, i_Event));
	}

	public void OnScene_Loaded(Scene i_Scene, LoadSceneMode i_LoadSceneMode) { log($"OnScene_Loaded {i_Scene.name}"); }
	public void OnScene_UnLoaded(Scene i_Scene) { log("OnScene_UnLoaded"); }
	public void OnCoreLoop_Awake() { log("OnCoreLoop_Awake"); }
	public void OnCoreLoop_Start() { log("OnCoreLoop_Start"); }
	public void OnCoreLoop_End() { log("OnCoreLoop_End"); }
	public void OnCoreLoop_Reset() { log("OnCoreLoop_Reset"); }
	public void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings, RemoteSettingsUpdateState i_RemoteState) { log($"OnRemote_SettingsUpdate {i_RemoteState}"); }
	public void OnRemote_FirebaseUpdate(FirebaseRemoteConfig i_FirebaseRemoteSettings, bool i_UpdateResult) { log($"OnRemote_FirebaseUpdate {i_UpdateResult}"); }
}
