// Stand-in for the ads service.
using System;
using LabCavePlatform.DesignPatterns;
using UnityEngine;

namespace Game.Managers
{
    public class AdsManager : Singleton<AdsManager>
    {
        public void IsVideoRewardAvailable(string placement, Action onRewarded)
        {
            Debug.Log("Ads: rewarded video watched at " + placement);
            onRewarded();
        }
    }
}
