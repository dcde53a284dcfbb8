/*
 * Turns the ICoreLoopEvents handlers into button actions and relays Awake, Start, End and Reset to
 * the LifeCycleManager singleton.
 */
using System.Reflection;
using LorvaTor;
using UnityEngine;

public class InitializationEventsBehaviour : ButtonBehaviour, ICoreLoopEvents
{
    protected override MethodInfo[] EventMethods
    {
        get
        {
            // Each core-loop button forwards to LifeCycleManager.
            return typeof(ICoreLoopEvents).GetMethods();
        }
    }

    /// <summary>
    /// All four handlers are virtual, so a subclass can override any core-loop step and still call
    /// base to keep the relay.
    /// </summary>
    public virtual void OnCoreLoop_Awake()
    {
        Debug.LogError("SSSS");
        Singleton<LifeCycleManager>.Instance.OnCoreLoop_Awake();
    }

    public virtual void OnCoreLoop_Start()
    {
        Singleton<LifeCycleManager>.Instance.OnCoreLoop_Start();
    }

    public virtual void OnCoreLoop_End()
    {
        Singleton<LifeCycleManager>.Instance.OnCoreLoop_End();
    }

    public virtual void OnCoreLoop_Reset()
    {
        Singleton<LifeCycleManager>.Instance.OnCoreLoop_Reset();
    }
}
