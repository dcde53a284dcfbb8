using System;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Counts down to the next gift in unscaled time. Every update fills the progress and the
    /// hh:mm:ss of the time left, then calls WaitingForGift while time is left, GiftReady after.
    /// </summary>
    public abstract class GiftBase : LifeCycleAttacher, ICoreLoopEvents, IUpdateEvents
    {
        public float GiftIntervalSeconds = 3600;
        protected float m_ProgressPercentage;
        protected string m_TimeRemainingText;
        private float m_TimeRemaining;

        public virtual void OnCoreLoop_Awake()
        {
            ResetGiftTime();
        }

        public virtual void OnCoreLoop_Start() { }
        public virtual void OnCoreLoop_End() { }
        public virtual void OnCoreLoop_Reset() { }

        public virtual void ResetGiftTime()
        {
            m_TimeRemaining = GiftIntervalSeconds;
        }

        public void OnUpdate_Update()
        {
            m_TimeRemaining = Math.Max(0, m_TimeRemaining - Time.unscaledDeltaTime);
            m_ProgressPercentage = 1 - m_TimeRemaining / GiftIntervalSeconds;
            m_TimeRemainingText = TimeSpan.FromSeconds(Math.Ceiling(m_TimeRemaining)).ToString(@"hh\:mm\:ss");
            if (m_TimeRemaining > 0)
                WaitingForGift();
            else
                GiftReady();
        }

        protected virtual void WaitingForGift()
        {
        }

        protected virtual void GiftReady()
        {
        }
    }
}
