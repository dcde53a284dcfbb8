/*
 * Gathers the manager components from this object and its children into one serializable bundle,
 * which other code reaches through Managers.Instance.Global. Each field holds the first component
 * of its type that GetComponentInChildren finds, skipping inactive children, or null when there is
 * none.
 */
using System;

namespace LorvaTor
{
    [Serializable]
    public class GlobalManagers
    {
        public GameManager Game;
        public AdsManager Ads;
        public RemoteSettingsManager RemoteSettings;
        public LevelManager Level;
        public StorageManager Storage;
        public InputManager Input;
    }

    /// <summary>
    /// Holds the game's managers, its child objects.
    /// </summary>
    public class Managers : Singleton<Managers>
    {
        public GlobalManagers Global;

        private void Awake()
        {
            Global.Game = GetComponentInChildren<GameManager>();
            Global.Ads = GetComponentInChildren<AdsManager>();
            Global.RemoteSettings = GetComponentInChildren<RemoteSettingsManager>();
            Global.Level = GetComponentInChildren<LevelManager>();
            Global.Storage = GetComponentInChildren<StorageManager>();
            Global.Input = GetComponentInChildren<InputManager>();
        }
    }
}
