using System;

namespace LorvaTor
{
    public class AnalyticsManagerBase : LifeCycleAttacher, IInitializationEvents
    {
        /// <summary>
        /// Raised at app launch, once Firebase is ready.
        /// </summary>
        public static event Action OnFirebaseInitializedEvent;

        public virtual void OnInit_AppLaunch()
        {
            OnFirebaseInitializedEvent?.Invoke();
        }

        public virtual void OnInit_Init()
        {
        }
    }
}
