using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Registers with LifeCycleManager while enabled, so it gets the events of the interfaces it
    /// implements, and reaches the global managers.
    /// </summary>
    public abstract class LifeCycleAttacher : MonoBehaviour
    {
        public virtual void OnEnable()
        {
            Singleton<LifeCycleManager>.Instance?.Register(this, GetExecutionOrder());
        }

        public virtual void OnDisable()
        {
            Singleton<LifeCycleManager>.Instance?.Unregister(this);
        }

        /// <summary>
        /// Lower orders receive each event first.
        /// </summary>
        protected virtual int GetExecutionOrder() { return 0; }

        protected GameManager GameManager { get { return Managers.Instance.Global.Game; } }
        protected LevelManager LevelManager { get { return Managers.Instance.Global.Level; } }
        protected StorageManager StorageManager { get { return Managers.Instance.Global.Storage; } }
        protected InputManager InputManager { get { return Managers.Instance.Global.Input; } }
        protected RemoteSettingsManager RemoteSettingsManager { get { return Managers.Instance.Global.RemoteSettings; } }
    }
}
