namespace EVVANOR
{
    /// <summary>
    /// Contract each ad backend implements; callers check the matching Is...Ready/Ok method before
    /// showing, since readiness is per ad type.
    /// </summary>
    public interface IAdManagerInterface
    {
        void Init();//初始化广告
        void RetryInitSdk();//最重初始化广告,重新初始化广告
        bool IsBannerReady();//banner
        bool IsCubeReady();//cube
        bool IsInterAdOk();//插屏广告是否准备好
        /// <summary>
        /// Omitting adtype passes ADTYPE.A_Auto, letting the implementation choose which rewarded
        /// ad source to check.
        /// </summary>
        bool IsRewardAdOk(ADTYPE adtype = ADTYPE.A_Auto);//视频广告是否准备好,没有传类型则自动选择
        void ShowBannerAd();//显示banner
        void HideBannerAd();//隐藏banner
        void ShowClueAd();//显示clue
        void HideClueAd();//隐藏clue
        void ShowInterstitialAd();//显示插屏

        /// <summary>
        /// The callback receives a bool result, so reward granting should hang off it rather than
        /// off the call returning.
        /// </summary>
        void ShowRewardAd(System.Action<bool> action, ADTYPE adtype = ADTYPE.A_Auto);//显示激励视频
        void ShowRewardAdConfig(System.Action<bool> action);//显示激励视频,配置表对应类型,没有则查找默认类型
        void ShowFullScreenVideoAd();//全屏视频广告无播控,无奖励

        bool IsFullScreenVideoAdReady();//是否准备好了

        void ShowExpressFeedAd();//信息流自渲染广告
        void HideExpressFeedAd();//隐藏信息流自渲染广告
        bool IsExpressFeedReady();
    }
}
