/*
 * Exposes static ad entry points for one ad source, plus private callbacks that take a string
 * argument. Every show and hide method has an empty body and every readiness check returns false,
 * so callers never see an ad as ready. ShowRewardAd only stores its callback in the shared static
 * OnAdRewarded, which RewardCallBack later invokes with true. The other callbacks set IsInitOk,
 * forward an interstitial close to OnInterestitialClose, post RewardClose through EventCenter, or
 * log the string.
 */
using System;
using UnityEngine;

namespace EVVANOR
{

    public class GDTAdsMgr : MonoBehaviour
    {
        public static GDTAdsMgr Instance;
        /// <summary>
        /// Static and overwritten by each ShowRewardAd call, so only the latest caller's callback
        /// is kept, and nothing here clears it after it fires.
        /// </summary>
        public static Action<bool> OnAdRewarded;

        public Action OnInterestitialClose;//插屏关闭回调

        public bool IsInitOk = false;

        private static IAdInterface m_Ad;

        public static void Create() { }


    
        private static void Init() { }

        // -------------------------------------------- //
        // -------------------------------------------- //
        // ------------------API for call-------------- //


        //---------------横幅-------------//
        public static void ShowBannerAd() { }

        public static void HideBannerAd() { }
        //---------------插页-------------//
        public static void ShowIntertertalAd() { }
        //---------------方跳-------------//
        public static void ShowCubeAd() { }

        public static void HideCubeAd() { }

        /// <summary>
        /// 检查横幅广告是否加载完成
        /// </summary>
        /// <returns></returns>
        public static bool IsBannerLoadReady() { return false; }
        /// <summary>
        /// 检查插屏广告是否加载完成
        /// </summary>
        /// <returns></returns>
        public static bool IsInterstitialLoadReady() { return false; }

        /// <summary>
        /// 检查方跳广告是否加载完成
        /// </summary>
        /// <returns></returns>
        public static bool IsCubeAdLoadReady() { return false; }
        //---------------激励-------------//


        /// <summary>
        /// 展示激励视频广告 回调为曝光状态
        /// </summary>
        /// <param name="onAdRewarded"></param>
        public static void ShowRewardAd(Action<bool> onAdRewarded)
        {
            OnAdRewarded = onAdRewarded;
        }

        /// <summary>
        /// 激励视频广告是否加载完成
        /// </summary>
        /// <returns></returns>
        public static bool IsRewardAdLoadReady() { return false; }

        // -------------------------------------------- //
        // -------------------------------------------- //
        // -------------UnityCallBack-------------- //

        private void InterstitialClose(string str)
        {
            if (OnInterestitialClose != null)
            {
                OnInterestitialClose();
            }
        }

        private void RewardCallBack(string flag)
        {
            // The flag string is ignored, so any call reports a reward by passing true.
            if (OnAdRewarded != null)
            {
                OnAdRewarded(true);
            }
        }

        private void InitCallBack(string str)
        {
            // Set only here and never reset in this class.
            IsInitOk = true;
        }

        private void RewardClose(string str) 
        {
            // Close is reported through EventCenter with a null payload, not through OnAdRewarded.
            EventCenter.SendEvent(EventCenterName.RewardClose, null);
        }

        void CallBack(string str)
        {
            Debug.LogWarning(str);
        }

    }

}
