using System.Reflection;
using LorvaTor;
using UnityEngine;

public class InitializationEventsBehaviour : ButtonBehaviour, ICoreLoopEvents
{
    protected override MethodInfo[] EventMethods
    {
        get
        {
            // Only Awake forwards to LifeCycleManager. The other core-loop buttons do nothing
            // unless a subclass overrides them.
            return typeof(ICoreLoopEvents).GetMethods();
        }
    }

    public virtual void OnCoreLoop_Awake()
    {
        Debug.LogError("SSSS");
        Singleton<LifeCycleManager>.Instance.OnCoreLoop_Awake();
    }

    public virtual void OnCoreLoop_Start()
    {
    }

    public virtual void OnCoreLoop_End()
    {
    }

    public virtual void OnCoreLoop_Reset()
    {
    }
}
