/*
 * Turns the IAdsEvents callbacks into button actions that can be picked in the inspector. Each
 * handler passes its ad network name and success flag on to the LifeCycleManager singleton.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

public class AdsMediationEventsBehaviour : ButtonBehaviour, IAdsEvents
{
    protected override System.Reflection.MethodInfo[] EventMethods
    { 
        get
        {
            // Type.GetMethods on an interface returns only the interface's own members, so the
            // dropdown offers just these ad callbacks.
            return  typeof(IAdsEvents).GetMethods();
        }
    }

    public void OnAds_BannerShown(string i_AdNetwork, bool i_Success)
    {
        Singleton<LifeCycleManager>.Instance.OnAds_BannerShown(i_AdNetwork, i_Success);
    }

    public void OnAds_InterstitialShown(string i_AdNetwork, bool i_Success)
    {
        Singleton<LifeCycleManager>.Instance.OnAds_InterstitialShown(i_AdNetwork, i_Success);
    }

    public void OnAds_RewardVideoShown(string i_AdNetwork, bool i_Success)
    {
        Singleton<LifeCycleManager>.Instance.OnAds_RewardVideoShown(i_AdNetwork, i_Success);
    }
}
