/*
 * Routes every Android ad request across many network managers. Init creates each manager, the
 * readiness queries OR together what each network reports, and each Show method plays the first
 * ready network in a fixed priority order. Hide calls go to all managers at once, not only to the
 * one that showed. Reward ads can also be chosen by ShowRewardAdConfig, which draws a ready type
 * from an AdRandomCtr list for the device language and uses the lookCount field to stop one type
 * being chosen too often in a row. It then hands that type back to ShowRewardAd.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;



namespace EVVANOR
{
    /// <summary>
    /// The instance holds the streak counter, so the rotation in ShowRewardAdConfig only carries
    /// across calls made on the same object.
    /// </summary>
    public class AdAndroid : IAdManagerInterface
    {
       

        

        /// <summary>
        /// Holds the type last picked by ShowRewardAdConfig and how many consecutive times it was
        /// picked; after a forced switch it is reset to A_Auto with count 0.
        /// </summary>
        private LookCount lookCount;
        
        

        /// <summary>
        /// Must run before ShowRewardAdConfig, which reads lookCount; calling Init again replaces
        /// lookCount, so the streak starts over.
        /// </summary>
        public void Init()
        {
            lookCount = new LookCount();

            // Creates the eight network managers in turn; AdGooglePlay creates only the last three
            // of them.
            VIVOAdsMgr.Create();
            OPPOAdsMgr.Create();
            M4399AdsMgr.Create();
            TTAdsMgr.Create();
            GDTAdsMgr.Create();
            AdmobAdMgr.Create();
            UnityAdMgr.Create();
            VungleAdMgr.Create();

            // 初始化火星人广告
            HuoXingRenMgr.Instance.Init();

        }

        public void RetryInitSdk()
        {
        }

        /// <summary>
        /// Checks every manager without stopping early, so the result is true if at least one of
        /// the six reports a loaded banner. The order differs from ShowBannerAd's, but an OR does
        /// not depend on order.
        /// </summary>
        public bool IsBannerReady()
        {
            bool ret = false;
            if (TTAdsMgr.IsBannerLoadReady())
            {
                ret = true;
            }
            if (GDTAdsMgr.IsBannerLoadReady())
            {
                ret = true;
            }

            if (VIVOAdsMgr.IsBannerLoadReady())
            {
                ret = true;
            }
            if (OPPOAdsMgr.IsBannerLoadReady())
            {
                ret = true;
            }
            if (M4399AdsMgr.IsBannerLoadReady())
            {
                ret = true;
            }
            if (AdmobAdMgr.IsBannerLoadReady())
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Follows the same OR pattern over six cube ad managers; ShowClueAd uses it as its gate.
        /// </summary>
        public bool IsCubeReady()
        {
            bool ret = false;
            if (TTAdsMgr.IsCubeAdLoadReady())
            {
                ret = true;
            }
            if (GDTAdsMgr.IsCubeAdLoadReady())
            {
                ret = true;
            }
            if (AdmobAdMgr.IsCubeAdLoadReady())
            {
                ret = true;
            }
            if (VIVOAdsMgr.IsCubeAdLoadReady())
            {
                ret = true;
            }
            if (OPPOAdsMgr.IsCubeAdLoadReady())
            {
                ret = true;
            }
            if (M4399AdsMgr.IsCubeAdLoadReady())
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// True when any of eight networks has an interstitial ready, with TTAdsMgr's full-screen
        /// video counted as one. HuoXingRenMgr is not consulted, although ShowInterstitialAd falls
        /// back to it.
        /// </summary>
        public bool IsInterAdOk()
        {
            bool ret = false;
            if (TTAdsMgr.IsFullScreenVideoAdReady())
            {
                ret = true;
            }
            if (GDTAdsMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }
            if (AdmobAdMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }
            if ( UnityAdMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }
            if( VungleAdMgr.IsInterAdOk() )
            {
                ret = true;
            }
            if (VIVOAdsMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }
            if (OPPOAdsMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }
            if (M4399AdsMgr.IsInterstitialLoadReady())
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// A_GDT, A_Admob and A_TTAd ask only that network. Every other value, A_UnityAd and
        /// A_VungleAd included, takes the else branch and is true when any of nine managers is
        /// ready. For example, IsRewardAdOk(A_UnityAd) is true when only TTAdsMgr has a reward ad.
        /// </summary>
        public bool IsRewardAdOk(ADTYPE adtype = ADTYPE.A_Auto )
        {
            bool ret = false;
            if ( adtype == ADTYPE.A_GDT )
            {
                if (GDTAdsMgr.IsRewardAdLoadReady())
                {
                    return true;
                }
            }
            else if( adtype == ADTYPE.A_Admob )
            {
                if (AdmobAdMgr.IsRewardAdLoadReady())
                {
                    return true;
                }
            }
            else if ( adtype == ADTYPE.A_TTAd )
            {
                if (TTAdsMgr.IsRewardAdLoadReady())
                {
                    return true;
                }
            }
            else
            {
                if (TTAdsMgr.IsRewardAdLoadReady())
                {
                    ret = true;
                }
                if (GDTAdsMgr.IsRewardAdLoadReady())
                {
                    ret = true;
                }
                if (AdmobAdMgr.IsRewardAdLoadReady())
                {
                    ret = true;
                }
                if (UnityAdMgr.IsRewardAdLoadReady())
                {
                    ret = true;
                }
                if (VungleAdMgr.IsRewardAdOk())
                {
                    ret = true;
                }
                if (VIVOAdsMgr.IsRewardAdLoadReady())
                {
                    ret = true;
                }
                if (OPPOAdsMgr.IsRewardAdLoadReady())
                {
                    ret = true;
                }
                if (M4399AdsMgr.IsRewardAdLoadReady())
                {
                    ret = true;
                }

                if ( HuoXingRenMgr.Instance.IsRewardAdLoadReady() )
                {
                    ret = true;
                }
            }
            
            return ret;
        }
        /// <summary>
        /// Shows at most one banner: the first ready one in the order TTAdsMgr, GDTAdsMgr,
        /// AdmobAdMgr, VIVOAdsMgr, OPPOAdsMgr, M4399AdsMgr. The outer IsBannerReady check only
        /// skips the chain when nothing is ready.
        /// </summary>
        public  void ShowBannerAd()
        {
            
            if (IsBannerReady())
            {
                if (TTAdsMgr.IsBannerLoadReady())
                {
                    TTAdsMgr.ShowBannerAd();
                }
                else if (GDTAdsMgr.IsBannerLoadReady())
                {
                    GDTAdsMgr.ShowBannerAd();
                }
                else if (AdmobAdMgr.IsBannerLoadReady())
                {
                    AdmobAdMgr.ShowBannerAd();
                }
                else if (VIVOAdsMgr.IsBannerLoadReady())
                {
                    VIVOAdsMgr.ShowBannerAd();
                }
                else if (OPPOAdsMgr.IsBannerLoadReady())
                {
                    OPPOAdsMgr.ShowBannerAd();
                }
                else if (M4399AdsMgr.IsBannerLoadReady())
                {
                    M4399AdsMgr.ShowBannerAd();
                }
                
            }
        }
        /// <summary>
        /// Sends hide to all six banner managers, whichever one showed.
        /// </summary>
        public void HideBannerAd()
        {
            TTAdsMgr.HideBannerAd();
            GDTAdsMgr.HideBannerAd();
            VIVOAdsMgr.HideBannerAd();
            OPPOAdsMgr.HideBannerAd();
            M4399AdsMgr.HideBannerAd();
            AdmobAdMgr.HideBannerAd();

        }
        /// <summary>
        /// Cube ads follow the banner pattern: one ready manager is shown in priority order, and
        /// HideClueAd hides all six.
        /// </summary>
        public void ShowClueAd()
        {
            
            if (IsCubeReady())
            {
                if (TTAdsMgr.IsCubeAdLoadReady())
                {
                    TTAdsMgr.ShowCubeAd();
                }
                else if (GDTAdsMgr.IsCubeAdLoadReady())
                {
                    GDTAdsMgr.ShowCubeAd();
                }
                else if (AdmobAdMgr.IsCubeAdLoadReady())
                {
                    AdmobAdMgr.ShowCubeAd();
                }
                else if (VIVOAdsMgr.IsCubeAdLoadReady())
                {
                    VIVOAdsMgr.ShowCubeAd();
                }
                else if (OPPOAdsMgr.IsCubeAdLoadReady())
                {
                    OPPOAdsMgr.ShowCubeAd();
                }
                else if (M4399AdsMgr.IsCubeAdLoadReady())
                {
                    M4399AdsMgr.ShowCubeAd();
                }
                
            }
        }
        public void HideClueAd()
        {
            TTAdsMgr.HideCubeAd();
            GDTAdsMgr.HideCubeAd();
            VIVOAdsMgr.HideCubeAd();
            OPPOAdsMgr.HideCubeAd();
            M4399AdsMgr.HideCubeAd();
            AdmobAdMgr.HideCubeAd();
        }
        /// <summary>
        /// Plays the first ready interstitial in the order TTAdsMgr full-screen video, GDT, Admob,
        /// Unity, Vungle, VIVO, OPPO, M4399.
        /// </summary>
        public  void ShowInterstitialAd()
        {

            if (TTAdsMgr.IsFullScreenVideoAdReady())
            {
                TTAdsMgr.ShowFullScreenVideoAd();
            }
            else if (GDTAdsMgr.IsInterstitialLoadReady())
            {
                GDTAdsMgr.ShowIntertertalAd();
            }
            else if (AdmobAdMgr.IsInterstitialLoadReady())
            {
                AdmobAdMgr.ShowIntertertalAd();
            }
            else if(UnityAdMgr.IsInterstitialLoadReady())
            {
                UnityAdMgr.ShowInterstitialAd();
            }
            else if ( VungleAdMgr.IsInterAdOk())
            {
                VungleAdMgr.ShowIntertertalAd();
            }
            else if (VIVOAdsMgr.IsInterstitialLoadReady())
            {
                VIVOAdsMgr.ShowIntertertalAd();
            }
            else if (OPPOAdsMgr.IsInterstitialLoadReady())
            {
                OPPOAdsMgr.ShowIntertertalAd();
            }
            else if (M4399AdsMgr.IsInterstitialLoadReady())
            {
                M4399AdsMgr.ShowIntertertalAd();
            }
            else
            {
                // Reached only when none of the eight is ready; HuoXingRenMgr is asked to show
                // without a readiness check.
                HuoXingRenMgr.Instance.ShowInterstitialAd();
            }
        }

        /// <summary>
        /// Config hands the choice to ShowRewardAdConfig, and GDT uses GDT alone. Admob, Unity and
        /// Vungle play when that network is ready; any other type, or one of those three not ready,
        /// goes through the fixed order below.
        /// </summary>
        public void ShowRewardAd(Action<bool> action, ADTYPE adtype = ADTYPE.A_Auto)
        {
            if(ADTYPE.A_Config == adtype)
            {
                ShowRewardAdConfig(action);
                return;
            }

            // With A_GDT there is no fallback: if GDT has no reward ad loaded, the method returns
            // without showing anything and without invoking action.
            if (adtype == ADTYPE.A_GDT )
            {
                if(GDTAdsMgr.IsRewardAdLoadReady())
                {
                    GDTAdsMgr.ShowRewardAd(action);
                }
               
                return;
            }

            // In the fixed order HuoXingRen comes before Admob, Unity and Vungle. If nothing is
            // ready, nothing is shown and action is not invoked here.
            if (adtype == ADTYPE.A_Admob && AdmobAdMgr.IsRewardAdLoadReady())
            {
                AdmobAdMgr.ShowRewardAd(action);
            }
            else if (adtype == ADTYPE.A_UnityAd && UnityAdMgr.IsRewardAdLoadReady())
            {
                UnityAdMgr.ShowRewardAd(action);
            }
            else if (adtype == ADTYPE.A_VungleAd && VungleAdMgr.IsRewardAdOk())
            {
                VungleAdMgr.ShowRewardAd(action);
            }
            else if (TTAdsMgr.IsRewardAdLoadReady())
            {
                TTAdsMgr.ShowRewardAd(action);
            }
            else if (GDTAdsMgr.IsRewardAdLoadReady())
            {
                GDTAdsMgr.ShowRewardAd(action);
            }
            else if (VIVOAdsMgr.IsRewardAdLoadReady())
            {
                VIVOAdsMgr.ShowRewardAd(action);
            }
            else if (OPPOAdsMgr.IsRewardAdLoadReady())
            {
                OPPOAdsMgr.ShowRewardAd(action);
            }
            else if (M4399AdsMgr.IsRewardAdLoadReady())
            {
                M4399AdsMgr.ShowRewardAd(action);
            }
            else if( HuoXingRenMgr.Instance.IsRewardAdLoadReady() ) 
            {
                HuoXingRenMgr.Instance.ShowRewardAd(action);
            }
            else if (AdmobAdMgr.IsRewardAdLoadReady())
            {
                AdmobAdMgr.ShowRewardAd(action);
            }
            else if (UnityAdMgr.IsRewardAdLoadReady())
            {
                UnityAdMgr.ShowRewardAd(action);
            }
            else if(VungleAdMgr.IsRewardAdOk())
            {
                VungleAdMgr.ShowRewardAd(action);
            }

        }

        /// <summary>
        /// A strict per-network check for the five types it names; A_Auto, A_Config and any other
        /// value return false. Because of this, GetRewardOkExclude can only pick from those five.
        /// </summary>
        bool IsRewardAdOk2(ADTYPE adtype = ADTYPE.A_Auto)
        {
            bool ret = false;
            if (adtype == ADTYPE.A_TTAd)
            {
                if (TTAdsMgr.IsRewardAdLoadReady())
                {
                    return true;
                }
            }
            else if (adtype == ADTYPE.A_Admob )
            {
                if (AdmobAdMgr.IsRewardAdLoadReady())
                {
                    return true;
                }
            }
            else if( adtype == ADTYPE.A_GDT )
            {
                if (GDTAdsMgr.IsRewardAdLoadReady())
                {
                    return true;
                }
            }
            else if( adtype == ADTYPE.A_UnityAd )
            {
                if( UnityAdMgr.IsRewardAdLoadReady() )
                {
                    return true;
                }
            }
            else if (adtype == ADTYPE.A_VungleAd)
            {
                if ( VungleAdMgr.IsRewardAdOk())
                {
                    return true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Weight given to a candidate in GetRewardOkExclude: 30 for A_TTAd, A_Admob and A_GDT, and
        /// 10 for A_UnityAd, A_VungleAd and anything else.
        /// </summary>
        int GetAdLoacWeight(ADTYPE adtype )
        {
            if( adtype == ADTYPE.A_TTAd )
            {
                return 30;
            }
            else if (adtype == ADTYPE.A_Admob)
            {
                return 30;
            }
            else if (adtype == ADTYPE.A_GDT)
            {
                return 30;
            }
            else if (adtype == ADTYPE.A_UnityAd)
            {
                return 10;
            }
            else if( adtype == ADTYPE.A_VungleAd )
            {
                return 10;
            }
            return 10;
        }

        /// <summary>
        /// Builds a candidate list from every ADTYPE value whose reward ad is ready by
        /// IsRewardAdOk2, skips the type passed in, and returns the one GetItemRandom3 picks. It
        /// returns A_Auto when no other type is ready or nothing is picked, and ShowRewardAd then
        /// uses its fixed order. Example: excluding A_TTAd while Admob and Unity are ready gives
        /// the candidates Admob (weight 30) and Unity (weight 10).
        /// </summary>
        ADTYPE GetRewardOkExclude(ADTYPE adtype )
        {
            ADTYPE ret = ADTYPE.A_Auto;
            List<ItemRandomObject> cArray = new List<ItemRandomObject>();
            string[] names = Enum.GetNames(typeof(ADTYPE));
            for (int i = 0; i < names.Length; i++)
            {
                // Parsing the name back gives the enum value. The item field stores the name's
                // index in the GetNames array, not the enum's numeric value.
                ADTYPE item = (ADTYPE)Enum.Parse(typeof(ADTYPE), names[i]);
                if( IsRewardAdOk2( item ) )
                {
                    if(adtype != item )
                    {
                        ItemRandomObject cItem = new ItemRandomObject();
                        cItem.item = i;
                        cItem.Weight = GetAdLoacWeight(item);
                        cItem.name = item.ToString();
                        cItem.adtype = item;

                        cArray.Add(cItem);
                    }
                }
            }

            if( cArray.Count > 0 )
            {
                ItemRandomObject cItemRan = AdRandomCtr.GetItemRandom3(cArray);
                if( cItemRan != null )
                {
                    ret = cItemRan.adtype;
                }
            }

            return ret;
        }

        /// <summary>
        /// Draws a reward type from the AdRandomCtr list for the device language, keeps only
        /// entries that IsRewardAdOk reports ready, and passes the result to ShowRewardAd. If no
        /// entry is ready, adtype stays A_Auto and ShowRewardAd uses its fixed order.
        /// </summary>
        public void ShowRewardAdConfig(Action<bool> action)
        {
            ADTYPE adtype = ADTYPE.A_Auto;

            List<ItemRandomObject> cArray;
            if ( SystemLanguage.ChineseSimplified == Application.systemLanguage )
            {
                Debug.Log("======CN 随机=======");
                cArray = AdRandomCtr.cn;
            }
            else
            {
                Debug.Log("======Other 随机=======");
                cArray = AdRandomCtr.other;
            }

            // The count is raised before this limit is tested. With oneAdPlayMaxCount 2, maxCount
            // is 3, so a type drawn a third time in a row is swapped for another ready type when
            // one exists.
            int maxCount = AdRandomCtr.oneAdPlayMaxCount + 1;

            
            string strLog = "";

            List<ItemRandomObject > cArrayOK = new List<ItemRandomObject>();
            for (int i = 0; i < cArray.Count ; i++ )
            {
                // Entries other than A_GDT, A_Admob and A_TTAd pass whenever any network is ready,
                // because of the else branch in IsRewardAdOk.
                if ( IsRewardAdOk(cArray[i].adtype)  )
                {
                  cArrayOK.Add(cArray[i]);
                }
            }


            if(  cArrayOK.Count > 0 )
            {
                ItemRandomObject itemRan = AdRandomCtr.GetItemRandom3(cArrayOK);

                strLog += "随机命中:" + itemRan.adtype.ToString(); 
                // Counts consecutive draws of the same type; a different type restarts the count
                // at 1.
                if ( lookCount.type == itemRan.adtype)
                {
                    lookCount.count += 1;
                }
                else 
                {
                    lookCount.type = itemRan.adtype;
                    lookCount.count = 1;
                }

                

                strLog += "  观看广告类型:"+ lookCount.type.ToString() + " 播放次数: "+ lookCount.count;

                // Both branches apply the same rule. On reaching maxCount, the drawn type is
                // replaced by GetRewardOkExclude and the streak is cleared; otherwise the drawn
                // type is used.
                if( cArrayOK.Count == 1 )
                {
                    if (lookCount.count >= maxCount)
                    {
                        adtype = GetRewardOkExclude(itemRan.adtype);

                        lookCount.count = 0;
                        lookCount.type = ADTYPE.A_Auto;
                    }
                    else
                    {
                        adtype = itemRan.adtype;
                    }
                }
                else
                {
                    if (lookCount.count >= maxCount )
                    {
                        adtype = GetRewardOkExclude(itemRan.adtype);

                        lookCount.count = 0;
                        lookCount.type = ADTYPE.A_Auto;
                    }
                    else
                    {
                        adtype = itemRan.adtype;
                    }
                }
                
            }

            strLog += "   即将播放广告: " + adtype.ToString();
            Debug.Log(strLog);

            // action is passed on unchanged; if ShowRewardAd finds nothing ready, action is not
            // invoked.
            ShowRewardAd(action, adtype);
        }

        /// <summary>
        /// Full-screen video exists only on TTAdsMgr, and showing is gated by
        /// IsFullScreenVideoAdReady.
        /// </summary>
        public void ShowFullScreenVideoAd() 
        {
            if (IsFullScreenVideoAdReady())
            {
                TTAdsMgr.ShowFullScreenVideoAd();
            }
        }

        public bool IsFullScreenVideoAdReady()
        {
            bool ret = false;
            if (TTAdsMgr.IsFullScreenVideoAdReady())
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Express feed ads also exist only on TTAdsMgr; hiding is forwarded without a readiness
        /// check.
        /// </summary>
        public void ShowExpressFeedAd()
        {
            if( IsExpressFeedReady() )
            {
                TTAdsMgr.ShowExpressFeedAd();
            }
        }
        public void HideExpressFeedAd() 
        {
            TTAdsMgr.HideExpressFeedAd();
        }
        public bool IsExpressFeedReady()
        {
            bool ret = false;
            if (TTAdsMgr.IsExpressFeedReady())
            {
                ret = true;
            }
            return ret;
        }
    }
}
