using System;
using Ads;
using UnityEngine;

namespace LorvaTor
{
    public class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// Shows a rewarded video, raises OnAds_RewardVideoShown and, when it was watched to the
        /// end, rewards through i_OnRewarded with the network that showed it.
        /// </summary>
        public void ShowRewardVideo(Action<string> i_OnRewarded, string i_Placement = default)
        {
            AdsMediation.ShowRewardedVideo(i_Placement, (i_AdNetwork, i_IsCompleted) =>
            {
                Singleton<LifeCycleManager>.Instance.OnAds_RewardVideoShown(i_AdNetwork, i_IsCompleted);
                if (i_IsCompleted)
                    i_OnRewarded(i_AdNetwork);
            });
        }
    }
}
