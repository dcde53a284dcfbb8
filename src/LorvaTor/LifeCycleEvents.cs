/*
 * Groups the events into interfaces. LifeCycleManager raises each event to the attachers that
 * implement the interface declaring it, so an attacher gets only what its interfaces ask for. Each
 * method name matches the LifeCycleManager method that raises it, and that name also keys the
 * in-delivery guard. Host builds one clickable button per method of the game-loop, ads and
 * core-loop interfaces, named after the method.
 */
using UnityEngine.SceneManagement;

namespace LorvaTor
{
    /// <summary>
    /// The events LifeCycleManager delivers; an attacher receives those of the interfaces it
    /// implements.
    /// </summary>
    public interface IAdsEvents
    {
        void OnAds_BannerShown(string i_AdNetwork, bool i_Success);
        void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success);
        void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success);
    }

    /// <summary>
    /// Adding a method here adds a button in Host's scene and has to be matched by a raising method
    /// in LifeCycleManager.
    /// </summary>
    public interface IGameLoopEvents
    {
        void OnGame_ModeSelection(eGameMode i_GameMode);
        void OnGame_Start();
        void OnGame_Reset();
        void OnGame_Pause();
        void OnGame_UnPause();
        void OnGame_Continue();
        void OnGame_OnGamePreOver();
        void OnGame_OnGameOver();
    }

    public interface ICoreLoopEvents
    {
        void OnCoreLoop_Awake();
        void OnCoreLoop_Start();
        void OnCoreLoop_End();
        void OnCoreLoop_Reset();
    }

    public interface IUpdateEvents
    {
        void OnUpdate_Update();
    }

    public interface IInitializationEvents
    {
        void OnInit_AppLaunch();
        void OnInit_Init();
    }

    public interface ISceneEvents
    {
        void OnScene_Loaded(Scene i_Scene, LoadSceneMode i_LoadSceneMode);
        void OnScene_UnLoaded(Scene i_Scene);
    }

    public interface IRemoteSettingsEvents
    {
        void OnRemote_SettingsUpdate(GameRemoteSettings i_GameRemoteSettings, RemoteSettingsUpdateState i_RemoteState);
        void OnRemote_FirebaseUpdate(FirebaseRemoteConfig i_FirebaseRemoteSettings, bool i_UpdateResult);
    }

    public interface ISocialEvents
    {
        void OnSocial_FacebookLogin();
        void OnSocial_GameCenterLogin();
        void OnSocial_GooglePlayLogin();
    }
}
