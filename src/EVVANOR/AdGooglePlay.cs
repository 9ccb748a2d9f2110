/*
 * Routes Google Play ad requests to the three managers that Init creates: AdmobAdMgr, UnityAdMgr
 * and VungleAdMgr. Readiness queries OR these networks together, and each Show method plays the
 * first ready one in a fixed order. Full-screen video and express feed ads are absent here, so
 * their queries return false.
 */
using System;
using UnityEngine;

namespace EVVANOR
{
    public class AdGooglePlay : IAdManagerInterface
    {
        public void Init()
        {
            AdmobAdMgr.Create();
            UnityAdMgr.Create();
            VungleAdMgr.Create();
        }

        public void RetryInitSdk()
        {
        }

        public bool IsBannerReady()
        {
            bool ret = false;
          
            if (AdmobAdMgr.IsBannerLoadReady())
            {
                ret = true;
            }
            return ret;
        }
        public bool IsCubeReady()
        {
            bool ret = false;
            if (AdmobAdMgr.IsCubeAdLoadReady())
            {
                ret = true;
            }
            return ret;
        }
        public bool IsInterAdOk()
        {
            bool ret = false;
            if (UnityAdMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }

            if ( VungleAdMgr.IsInterAdOk() )
            {
                ret = true;
            }
            if (AdmobAdMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// adtype is ignored; the result is true when any of the three networks has a reward ad,
        /// and TTAdsMgr is not consulted.
        /// </summary>
        public bool IsRewardAdOk(ADTYPE adtype = ADTYPE.A_Auto)
        {
            bool ret = false;
        
            if (UnityAdMgr.IsRewardAdLoadReady())
            {
                ret = true;
            }

            if( VungleAdMgr.IsRewardAdOk() )
            {
                ret = true;
            }
            if (AdmobAdMgr.IsRewardAdLoadReady())
            {
                ret = true;
            }

            return ret;
        }

        public void ShowBannerAd()
        {

            if (IsBannerReady())
            {
                if (AdmobAdMgr.IsBannerLoadReady())
                {
                    AdmobAdMgr.ShowBannerAd();
                }
            }

        }
        /// <summary>
        /// Hide is forwarded whether or not a banner was shown.
        /// </summary>
        public void HideBannerAd()
        {
            AdmobAdMgr.HideBannerAd();
        }
        public void ShowClueAd()
        {
            if (IsCubeReady())
            {
                if (AdmobAdMgr.IsCubeAdLoadReady())
                {
                    AdmobAdMgr.ShowCubeAd();
                }
            }
        }
        public void HideClueAd()
        {
            AdmobAdMgr.HideCubeAd();
        }
        /// <summary>
        /// The order is Admob, Unity, Vungle, and nothing is shown if none is ready. IsInterAdOk
        /// checks the same three in another order, which does not change its OR.
        /// </summary>
        public void ShowInterstitialAd()
        {
            if (AdmobAdMgr.IsInterstitialLoadReady())
            {
                AdmobAdMgr.ShowIntertertalAd();
            }
            else if (UnityAdMgr.IsInterstitialLoadReady())
            {
                UnityAdMgr.ShowInterstitialAd();
            }
            else if (VungleAdMgr.IsInterAdOk())
            {
                VungleAdMgr.ShowIntertertalAd();
            }

        }
        /// <summary>
        /// adtype is ignored, so A_Config and per-network requests all take the same order: Admob,
        /// Unity, Vungle, then TTAdsMgr. If none is ready, nothing plays and action is not invoked
        /// here.
        /// </summary>
        public void ShowRewardAd(Action<bool> action, ADTYPE adtype = ADTYPE.A_Auto)
        {
            if (AdmobAdMgr.IsRewardAdLoadReady())
            {
                AdmobAdMgr.ShowRewardAd(action);
            }
            else if (UnityAdMgr.IsRewardAdLoadReady())
            {
                UnityAdMgr.ShowRewardAd(action);
            }
            else if (VungleAdMgr.IsRewardAdOk())
            {
                VungleAdMgr.ShowRewardAd(action);
            }
            else if (TTAdsMgr.IsRewardAdLoadReady())
            {
                TTAdsMgr.ShowRewardAd(action);
            }
        }

        public void ShowFullScreenVideoAd()
        {
        }

        /// <summary>
        /// Always false, because this variant offers no full-screen video ad.
        /// </summary>
        public bool IsFullScreenVideoAdReady()
        {
            return false;
        }
        public void ShowExpressFeedAd()
        {
        }
        public void HideExpressFeedAd()
        {
        }
        /// <summary>
        /// Always false, to match the empty express feed methods.
        /// </summary>
        public bool IsExpressFeedReady()
        {
            return false;
        }

        public void ShowRewardAdConfig(Action<bool> action)
        {
        }
    }
}
