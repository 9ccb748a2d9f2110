/*
 * Chooses which ad network serves each banner, cube, interstitial, reward, full-screen and feed
 * request by polling each network manager's ready check. It then calls the first ready one, in an
 * order set by whether the system language is Simplified Chinese. For reward ads, AdIOS can
 * instead make a weighted pick from AdRandomCtr's cn and other lists, which InitRandomConfig or
 * InitRandomConfigUrl fill from JSON parsed into AdConfig. A single LookCount limits how many
 * times in a row the weighted pick may choose one network. Init must run before
 * ShowRewardAdConfig, because Init creates that counter.
 */
using GT;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using ADTYPE = EVVANOR.ADTYPE;
/// <summary>
/// 広告端末の総合管理は
/// </summary>

namespace EVVANOR
{
    /// <summary>
    /// Implements IAdManagerInterface by fanning each call out over six network managers; the only
    /// ad state it keeps itself is lookCount.
    /// </summary>
    public class AdIOS : IAdManagerInterface
    {
        /// <summary>
        /// Holds the current streak of weighted reward picks and is read and reset only by
        /// ShowRewardAdConfig. It is null until Init runs, so ShowRewardAdConfig throws a
        /// NullReferenceException at the first read of lookCount.type once any configured network
        /// is ready.
        /// </summary>
        LookCount lookCount;
        /*
        广告池子包含
        1 TT
        2 admob
        3 GDT
        4  Unity
        5 Vongle
        6 Tanv
        */
        public void Init()
        {
             // Resets the streak counter and creates each network manager; the Tanv network is
             // started through its Init rather than a Create call.
             lookCount =new LookCount();
             AdmobAdMgr.Create();
            TTAdsMgr.Create();
            UnityAdMgr.Create();
            VungleAdMgr.Create();

            GDTAdsMgr.Create();
            TanvADManager.Init();
        }
        public void RetryInitSdk()
        {
           

        }


        /// <summary>
        /// True when TT, Admob or GDT has a banner loaded; all three are polled even after one
        /// answers yes. Unity, Vungle and Tanv are not consulted for banners.
        /// </summary>
        public bool IsBannerReady()
        {
            bool isOk = false;
            if (TTAdsMgr.IsBannerLoadReady())
            {
                isOk = true;
            }
            if (AdmobAdMgr.IsBannerLoadReady())
            {
                isOk = true;
            }
            if (GDTAdsMgr.IsBannerLoadReady())
            {
                isOk = true;
            }


 
            return isOk;
        }



        /// <summary>
        /// Same rule as IsBannerReady for the cube slot: true if any of TT, Admob or GDT is ready.
        /// </summary>
        public bool IsCubeReady()
        {
            bool isOk = false;
            if (TTAdsMgr.IsCubeAdLoadReady())
            {
                isOk = true;
            }
            if (AdmobAdMgr.IsCubeAdLoadReady())
            {
                isOk = true;
            }
            if (GDTAdsMgr.IsCubeAdLoadReady())
            {
                isOk = true;
            }


            return isOk;
        }
        /// <summary>
        /// Covers all six networks, so it is true even when only Unity, Vungle or Tanv has an
        /// interstitial loaded.
        /// </summary>
        public bool IsInterAdOk()
        {
            bool isOk = false;
            if (TTAdsMgr.IsInterstitialLoadReady())
            {
                isOk = true;
            }
            if (UnityAdMgr.IsInterstitialLoadReady())
            {
                isOk = true;
            }
            if (VungleAdMgr.IsInterAdOk())
            {
                isOk = true;
            }
            if (AdmobAdMgr.IsInterstitialLoadReady())
            {
                isOk = true;
            }
            if (GDTAdsMgr.IsInterstitialLoadReady())
            {
                isOk = true;
            }
            if( TanvADManager.IsInterAdOk()) 
            {
                isOk = true;
            }

 

            return isOk;
        }

        /// <summary>
        /// A named network type returns only that network's readiness and never looks at the
        /// others. Any other value, including A_Auto and A_Config, falls to the last branch and is
        /// true when any of the six networks has a reward ad. For example, IsRewardAdOk(A_GDT) is
        /// false while only TT is loaded, but IsRewardAdOk(A_Auto) is true.
        /// </summary>
        public bool IsRewardAdOk(ADTYPE adtype = ADTYPE.A_Auto)
        {


            bool isOk = false;


            if (adtype == ADTYPE.A_TTAd)
            {
                if (TTAdsMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                    return isOk;
                }

            }


            else if (adtype == ADTYPE.A_Admob)
            {
                if (AdmobAdMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                    return isOk;
                }

            }


            else if (adtype == ADTYPE.A_GDT)
            {
                if (GDTAdsMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                    return isOk;
                }

            }

            else if (adtype == ADTYPE.A_UnityAd)
            {
                if (UnityAdMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                    return isOk;
                }

            }


            else if (adtype == ADTYPE.A_VungleAd)
            {
                if (VungleAdMgr.IsRewardAdOk())
                {
                    isOk = true;
                    return isOk;
                }


            }

            else
            {
                if (TTAdsMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                }
                if (UnityAdMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                }
                if (VungleAdMgr.IsRewardAdOk())
                {
                    isOk = true;
                }
                if (AdmobAdMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                }
                if (GDTAdsMgr.IsRewardAdLoadReady())
                {
                    isOk = true;
                }
                if(TanvADManager.IsRewardAdOk())
                {
                    isOk = true;
                }

            }



            return isOk;
        }
        /// <summary>
        /// Stricter variant used by GetRewardOkExclude. Only the five named types TT, Admob, GDT,
        /// Unity and Vungle can return true; every other value, A_Auto included, reaches the final
        /// return with false. Tanv is never reported ready here.
        /// </summary>
        bool IsRewardAdOk2(ADTYPE adtype = ADTYPE.A_Auto)
        {

            bool isOk = false;


            if (adtype == ADTYPE.A_TTAd)
            {
                if (TTAdsMgr.IsRewardAdLoadReady())
                {
                     return true;
                }

            }


            else if (adtype == ADTYPE.A_Admob)
            {
                if (AdmobAdMgr.IsRewardAdLoadReady())
                {
                    return true;
                }

            }


            else if (adtype == ADTYPE.A_GDT)
            {
                if (GDTAdsMgr.IsRewardAdLoadReady())
                {
                    return true;
                }

            }

            else if (adtype == ADTYPE.A_UnityAd)
            {
                if (UnityAdMgr.IsRewardAdLoadReady())
                {
                    return true;
                }

            }


            else if (adtype == ADTYPE.A_VungleAd)
            {
                if (VungleAdMgr.IsRewardAdOk())
                {
                    return true;
                }

            }

             


            return isOk;
        }
        /// <summary>
        ///  横幅广告
        /// </summary>

        public void ShowBannerAd()
        {
            // Nothing happens when no banner network is ready, and the caller gets no signal
            // either way.
            if (IsBannerReady())
            {
                // Application.systemLanguage is the device UI language. With Simplified Chinese
                // the order is TT, then GDT, then Admob. Each branch returns after the first
                // network it shows, so only one banner is requested.
                if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {


                    if (TTAdsMgr.IsBannerLoadReady())
                    {
                        TTAdsMgr.ShowBannerAd();
                        return;
                    }

                    if (GDTAdsMgr.IsBannerLoadReady())
                    {
                        GDTAdsMgr.ShowBannerAd();
                        return;
                    }

                    if (AdmobAdMgr.IsBannerLoadReady())
                    {
                        AdmobAdMgr.ShowBannerAd();
                        return;
                    }



                }
                else if (true)
                {

                    // Every other language reverses the preference to Admob, GDT, TT.
                    if (AdmobAdMgr.IsBannerLoadReady())
                    {
                        AdmobAdMgr.ShowBannerAd();
                        return;
                    }


                    if (GDTAdsMgr.IsBannerLoadReady())
                    {
                        GDTAdsMgr.ShowBannerAd();
                        return;
                    }

                    if (TTAdsMgr.IsBannerLoadReady())
                    {
                        TTAdsMgr.ShowBannerAd();
                        return;
                    }
                }


            }
        }



        /// <summary>
        ///  隐藏横幅
        /// </summary>
        public void HideBannerAd()
        {
            // Hides the banner on all three networks without tracking which one ShowBannerAd used.
            TTAdsMgr.HideBannerAd();
            AdmobAdMgr.HideBannerAd();
            GDTAdsMgr.HideBannerAd();
        }


        /// <summary>
        /// 显示方块广告
        /// </summary>

        public void ShowClueAd()
        {
            // Follows the banner pattern: gated by IsCubeReady, then Simplified Chinese tries TT,
            // GDT, Admob and other languages try Admob, GDT, TT, stopping at the first one shown.
            if (IsCubeReady())
            {
                if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    if (TTAdsMgr.IsCubeAdLoadReady())
                    {
                        TTAdsMgr.ShowCubeAd();
                        return;
                    }
                    if (GDTAdsMgr.IsCubeAdLoadReady())
                    {
                        GDTAdsMgr.ShowCubeAd();
                        return;
                    }
                    if (AdmobAdMgr.IsCubeAdLoadReady())
                    {
                        AdmobAdMgr.ShowCubeAd();
                        return;
                    }

                }
                else
                {
                  
                    if (AdmobAdMgr.IsCubeAdLoadReady())
                    {
                        AdmobAdMgr.ShowCubeAd();
                        return;
                    }
                    if (GDTAdsMgr.IsCubeAdLoadReady())
                    {
                        GDTAdsMgr.ShowCubeAd();
                        return;
                    }
                    if (TTAdsMgr.IsCubeAdLoadReady())
                    {
                        TTAdsMgr.ShowCubeAd();
                        return;
                    }


                }

            }
        }
        /// <summary>
        /// 隐藏方块广告
        /// </summary>
        public void HideClueAd()
        {
            // Hides the cube slot on all three networks regardless of which one showed it.
            TTAdsMgr.HideCubeAd();
            AdmobAdMgr.HideCubeAd();
            GDTAdsMgr.HideCubeAd();
        }
        /// <summary>
        /// 插屏
        /// </summary>


        public void ShowInterstitialAd()
        {
           
            // No readiness gate; if nothing is ready, nothing is shown.
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                // Simplified Chinese order is TT, GDT, Admob, Unity, Vungle, Tanv; the first ready
                // network shows and the method returns.
                if (TTAdsMgr.IsInterstitialLoadReady())
                {
                    TTAdsMgr.ShowIntertertalAd();
                    return;
                }
                if (GDTAdsMgr.IsInterstitialLoadReady())
                {
                    GDTAdsMgr.ShowIntertertalAd();
                    return;
                }

                if (AdmobAdMgr.IsInterstitialLoadReady())
                {
                    AdmobAdMgr.ShowIntertertalAd();
                    return;
                }

                if (UnityAdMgr.IsInterstitialLoadReady())
                {
                    UnityAdMgr.ShowInterstitialAd();
                    return;
                }


                if (VungleAdMgr.IsInterAdOk())
                {
                    VungleAdMgr.ShowIntertertalAd();
                    return;
                }
                if(TanvADManager.IsInterAdOk())
                {
                    TanvADManager.ShowInterAd();
                    return ;
                }

            }
            else
            {

 

                // Other languages use the order Admob, Unity, Vungle, GDT, TT, Tanv.
                if (AdmobAdMgr.IsInterstitialLoadReady())
                {
                    AdmobAdMgr.ShowIntertertalAd();
                    return;
                }
                if (UnityAdMgr.IsInterstitialLoadReady())
                {
                    UnityAdMgr.ShowInterstitialAd();
                    return;
                }
                if (VungleAdMgr.IsInterAdOk())
                {
                    VungleAdMgr.ShowIntertertalAd();
                    return;
                }
                if (GDTAdsMgr.IsInterstitialLoadReady())
                {
                    GDTAdsMgr.ShowIntertertalAd();
                    return;
                }
                if (TTAdsMgr.IsInterstitialLoadReady())
                {
                    TTAdsMgr.ShowIntertertalAd();
                    return;
                }
                if (TanvADManager.IsInterAdOk())
                {
                    TanvADManager.ShowInterAd();
                    return;
                }
            }

        }

        /// <summary>
        /// 显示激励视频
        /// </summary>
        /// <param name="action"></param>

        public void ShowRewardAd(Action<bool> action, ADTYPE adtype = ADTYPE.A_Auto)
        {
            // A_Config hands the choice to the weighted pick, which calls back into this method
            // with the type it settled on.
            if (ADTYPE.A_Config == adtype)
            {
                ShowRewardAdConfig(action);
                return;
            }
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
          


                // A named network is shown only if it is ready. When it is not, the method ends
                // without showing anything or invoking action, so a caller waiting on the callback
                // hears nothing. Tanv cannot be requested by name, only through the fallback
                // below.
                if (adtype == ADTYPE.A_TTAd)
                {
                    if (TTAdsMgr.IsRewardAdLoadReady())
                    {

                        TTAdsMgr.ShowRewardAd(action);
                        return;

                    }

                }


                else if (adtype == ADTYPE.A_Admob)
                {
                    if (AdmobAdMgr.IsRewardAdLoadReady())
                    {
                        AdmobAdMgr.ShowRewardAd(action);
                        return;
                    }

                }


                else if (adtype == ADTYPE.A_GDT)
                {
                    if (GDTAdsMgr.IsRewardAdLoadReady())
                    {
                        GDTAdsMgr.ShowRewardAd(action);
                        return;
                    }

                }

                else if (adtype == ADTYPE.A_UnityAd)
                {
                    if (UnityAdMgr.IsRewardAdLoadReady())
                    {
                        UnityAdMgr.ShowRewardAd(action);
                        return;
                    }

                }


                else if (adtype == ADTYPE.A_VungleAd)
                {
                    if (VungleAdMgr.IsRewardAdOk())
                    {
                        VungleAdMgr.ShowRewardAd(action);
                        return;
                    }

                }

                else
                {




                    // Any value that is not one of the five named networks, A_Auto included, walks
                    // the order TT, GDT, Admob, Unity, Vungle, Tanv and shows the first ready one.
                    if (TTAdsMgr.IsRewardAdLoadReady())
                    {
                        TTAdsMgr.ShowRewardAd(action);
                        return;

                    }


                    if (GDTAdsMgr.IsRewardAdLoadReady())
                    {
                        GDTAdsMgr.ShowRewardAd(action);
                        return;
                    }
                    if (AdmobAdMgr.IsRewardAdLoadReady())
                    {
                        AdmobAdMgr.ShowRewardAd(action);
                        return;
                    }

                    if (UnityAdMgr.IsRewardAdLoadReady())
                    {
                        UnityAdMgr.ShowRewardAd(action);
                        return;
                    }
                    if (VungleAdMgr.IsRewardAdOk())
                    {
                        VungleAdMgr.ShowRewardAd(action);
                        return;
                    }
                    if(TanvADManager.IsRewardAdOk())
                    {
                        TanvADManager.ShowRewardAd(action);
                        return;
                    }

                }



            }
            else
            {


                // Outside Simplified Chinese, named requests behave the same way; only the
                // fallback order below differs.
                if (adtype == ADTYPE.A_TTAd)
                {
                    if (TTAdsMgr.IsRewardAdLoadReady())
                    {

                        TTAdsMgr.ShowRewardAd(action);
                        return;

                    }

                }


                else if (adtype == ADTYPE.A_Admob)
                {
                    if (AdmobAdMgr.IsRewardAdLoadReady())
                    {
                        AdmobAdMgr.ShowRewardAd(action);
                        return;
                    }

                }
                else if (adtype == ADTYPE.A_GDT)
                {
                    if (GDTAdsMgr.IsRewardAdLoadReady())
                    {
                        GDTAdsMgr.ShowRewardAd(action);
                        return;
                    }

                }
                else if (adtype == ADTYPE.A_UnityAd)
                {
                    if (UnityAdMgr.IsRewardAdLoadReady())
                    {
                        UnityAdMgr.ShowRewardAd(action);
                        return;
                    }

                }

                else if (adtype == ADTYPE.A_VungleAd)
                {
                    if (VungleAdMgr.IsRewardAdOk())
                    {
                        VungleAdMgr.ShowRewardAd(action);
                        return;
                    }

                } 
                else
                {




                    // Fallback order for other languages is Admob, Unity, Vungle, GDT, TT, Tanv.
                    if (AdmobAdMgr.IsRewardAdLoadReady())
                    {
                        AdmobAdMgr.ShowRewardAd(action);
                        return;
                    }

                    if (UnityAdMgr.IsRewardAdLoadReady())
                    {
                        UnityAdMgr.ShowRewardAd(action);
                        return;
                    }
                    if (VungleAdMgr.IsRewardAdOk())
                    {
                        VungleAdMgr.ShowRewardAd(action);
                        return;
                    }


                    if (GDTAdsMgr.IsRewardAdLoadReady())
                    {
                        GDTAdsMgr.ShowRewardAd(action);
                        return;
                    }
                    if (TTAdsMgr.IsRewardAdLoadReady())
                    {
                        TTAdsMgr.ShowRewardAd(action);
                        return;

                    }
                    if(TanvADManager.IsRewardAdOk())
                    {
                        TanvADManager.ShowRewardAd(action);
                        return;
                    }
                }
            }
           

        }

        /// <summary>
        /// Fixed weights for the streak-breaking pick: TT, Admob and GDT get 30 and everything else
        /// gets 10. For example, with only Admob and Unity ready, Admob is picked with probability
        /// 30 out of 40.
        /// </summary>
        int GetAdLoacWeight(ADTYPE adtype)
        {
            if (adtype == ADTYPE.A_TTAd)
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
            else
            {
                return 10;
            }
             
        }

        /// <summary>
        /// Picks a ready network other than adtype, weighted by GetAdLoacWeight, to break a streak
        /// in ShowRewardAdConfig. Candidates are limited to the five networks IsRewardAdOk2 can
        /// confirm, and A_Auto is returned when none remain.
        /// </summary>
        ADTYPE GetRewardOkExclude(ADTYPE adtype)
        {

            ADTYPE chosenType = ADTYPE.A_Auto;
            List<ItemRandomObject> adTypes = new List<ItemRandomObject>();
            // Every ADTYPE member is visited, A_Auto and A_Config included, but IsRewardAdOk2
            // rejects those two.
            string[] names = System.Enum.GetNames(typeof(ADTYPE));
            for (int i = 0; i < names.Length; i++)
            {
                ADTYPE enumValue = (ADTYPE)System.Enum.Parse(typeof(ADTYPE), names[i]);

                if (IsRewardAdOk2(enumValue) && adtype != enumValue)
                {
                    // item records the position in the enum name list; the caller only reads
                    // adtype back.
                    adTypes.Add(new ItemRandomObject() { item = i, Weight = GetAdLoacWeight(enumValue), name = enumValue.ToString(), adtype = enumValue });
                     
                }
            }
            if(adTypes.Count>0)
            {
                // Draws one candidate in proportion to its weight.
                ItemRandomObject itemRandom = AdRandomCtr.GetItemRandom3(adTypes);
                if(itemRandom!=null)
                {
                    chosenType = itemRandom.adtype;
                }
            }
            return chosenType;

        }
        /// <summary>
        /// Weighted pick over the configured networks that are ready, limiting one network to
        /// maxCount picks in a row. AdRandomCtr.InitRandomConfig must have run first, or the configured
        /// list is null.
        /// </summary>
        public void ShowRewardAdConfig(Action<bool> action)
        {

            ADTYPE chosenType = ADTYPE.A_Auto;
            List<ItemRandomObject> configured;
            // The candidate list depends on the language: cn for Simplified Chinese, other for
            // everything else.
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                Debug.Log("======CN 随机=======");
                configured = AdRandomCtr.cn;
            }
            else
            {
                Debug.Log("======Other 随机=======");
                configured = AdRandomCtr.other;
            }
            // A network may be picked oneAdPlayMaxCount times in a row; the pick that would exceed
            // that triggers a switch. With the default 2, maxCount is 3: the first two TT picks
            // give counts 1 and 2 and play TT, and the third gives 3 and goes to
            // GetRewardOkExclude instead.
            int maxCount = AdRandomCtr.oneAdPlayMaxCount + 1;
            string strLog = "";
           // 过滤已加载的广告


            List<ItemRandomObject> adLoaded = new List<ItemRandomObject>();
            // Keeps only the configured entries whose network is ready. An entry whose adtype is
            // not one of the five named networks passes when any network is ready, because
            // IsRewardAdOk treats such a value as the any-ready case.
            for (int j = 0; j < configured.Count; j++)
            {

                if (IsRewardAdOk(configured[j].adtype))
                {

                    adLoaded.Add(configured[j]);
                }
            }

            // If no configured network is ready, chosenType stays A_Auto and the language fallback
            // order decides.
            if (adLoaded.Count > 0)
            { 
                // Weights are the configured values times 100, so the odds follow the config; for
                // example, cn values 3 and 1 give 300 and 100, a 3 to 1 split.
                ItemRandomObject itemRandom = AdRandomCtr.GetItemRandom3(adLoaded);
                strLog += "随机命中:" + itemRandom.adtype.ToString();
                // The streak counts the randomly drawn network before any switch, and a draw of a
                // different network restarts the count at 1.
                if (lookCount.type == itemRandom.adtype)
                {
                    lookCount.count++;
                }
                else
                {
                    lookCount.type = itemRandom.adtype;
                    lookCount.count = 1;

                }
                strLog += "  观看广告类型:" + lookCount.type.ToString() + " 播放次数: " + lookCount.count;


                // The single-candidate and multi-candidate branches apply the same rule: below
                // maxCount the draw is played, and at maxCount another ready network is sought and
                // the streak is cleared.
                if (adLoaded.Count == 1)
                {
                    if (lookCount.count >= maxCount)
                    {
                        // If no other network is ready, GetRewardOkExclude returns A_Auto and
                        // ShowRewardAd's language fallback decides, which may show the same
                        // network again; the counter still restarts from zero.
                        chosenType = GetRewardOkExclude(itemRandom.adtype);
                        lookCount.count = 0;
                        lookCount.type = ADTYPE.A_Auto;
                    }
                    else
                    {
                        chosenType = itemRandom.adtype;
                    }
              

                    

                }
                else
                {
                    if (lookCount.count >= maxCount)
                    {
         
                        chosenType = GetRewardOkExclude(itemRandom.adtype);
                        lookCount.count = 0;
                        lookCount.type = ADTYPE.A_Auto;

                    }
                    else
                    {
                        chosenType = itemRandom.adtype;
                    }
                  

                }
            }

            


            strLog += "   即将播放广告: " + chosenType.ToString();
            Debug.Log(strLog);
            // The show itself goes through ShowRewardAd, which checks the chosen network's
            // readiness a second time.
            ShowRewardAd(action, chosenType);

        }


        /// <summary>
        /// 显示全屏视频广告
        /// </summary>
        public void ShowFullScreenVideoAd()
        {
            // Full-screen video is served by TT only; when TT is not ready the call does nothing.
            if (IsFullScreenVideoAdReady())
            {
                TTAdsMgr.ShowFullScreenVideoAd();
                return;

            }
        }


        /// <summary>
        ///   全屏视频广告
        /// </summary>
        public bool IsFullScreenVideoAdReady()
        {
            bool isOk = false;
            if (TTAdsMgr.IsFullScreenVideoAdReady())
            {
                isOk = true;
            }

   

            return isOk;
        }



        /// <summary>
        /// 显示feed（信息流大图）视频广告
        /// </summary>
        public void ShowExpressFeedAd()
        {
            // Feed ads are TT-only as well, gated by IsExpressFeedReady.
            if (IsExpressFeedReady())
            {

                TTAdsMgr.ShowExpressFeedAd();
                return;

            }
        }
        /// <summary>
        /// Forwards to TT without checking readiness.
        /// </summary>
        public void HideExpressFeedAd()
        {
           TTAdsMgr.HideExpressFeedAd();
        }

        /// <summary>
        /// feed（信息流大图）视频广告
        /// </summary>
        public bool IsExpressFeedReady()
        {
            bool isOk = false;
            if (TTAdsMgr.IsExpressFeedReady())
            {
                isOk = true;
            }

        

            return isOk;
        }
    }

    /// <summary>
    /// Holds the network of the latest weighted reward pick and how many times in a row it has been
    /// picked; A_Auto with count 0 means no streak.
    /// </summary>
    public class LookCount
    {
        public ADTYPE type = ADTYPE.A_Auto;
         
        public int count=0;
    }

    /// <summary>
    /// Base class for weighted items; Weight is a relative share, and the pickers below treat a
    /// total of zero as a special case.
    /// </summary>
    public  class RandomObject
    {
        public int Weight  {  get;set; }
         
    }


    /// <summary>
    /// One weighted candidate: the pickers return adtype to callers, name is the ADTYPE name as
    /// text, and item is the index it was built from.
    /// </summary>
    public class ItemRandomObject: RandomObject
    {
        public int item { get; set; }
        public string name { get; set; }

        public ADTYPE adtype { get; set; }
    }

    /// <summary>
    /// Shape of the reward config JSON: cn and other each hold parallel key and value arrays,
    /// alongside the streak limit.
    /// </summary>
    [System.Serializable]
    public class AdConfig
    {


        public AdConfigItem cn;
        public AdConfigItem other;

         
        /// <summary>
        /// Newtonsoft builds the object through its default constructor, so this 2 remains when the
        /// JSON omits the field.
        /// </summary>
        public int oneAdPlayMaxCount = 2;
    }
    [System.Serializable]
    public class AdConfigItem
    {
        /// <summary>
        /// Each key must be an exact ADTYPE member name, because Enum.Parse is case-sensitive.
        /// value[i] is the weight for key[i], so value needs at least as many entries as key.
        /// </summary>
        public string[] key;
        public int[] value;
    }
    /// <summary>
    /// Static holder for the parsed reward weights and for the weighted random pickers used by
    /// AdIOS.
    /// </summary>
    public class AdRandomCtr
    {

        /// <summary>
        /// InitRandomConfig overwrites this with the config's oneAdPlayMaxCount.
        /// </summary>
        public static int oneAdPlayMaxCount = 2;
        /// <summary>
        /// Both lists are null until InitRandomConfig runs, and every later call replaces them
        /// rather than appending.
        /// </summary>
        static public List<ItemRandomObject> cn;
        static public List<ItemRandomObject> other;
        public static void InitRandomConfigUrl(string url = null)
        {

            // Fetches the config through HttpRequest and applies it only on success; on failure or
            // timeout nothing changes, so the previous lists, or null, stay in place.
            HttpRequest.Instance.Request(url, (isSuc, request) =>
            {
                if (isSuc)
                {

                    string str = request.text;
                    Debug.Log("SeverConfig:" + str);
                    InitRandomConfig(str);
                }

            });




        }
        public static void InitRandomConfig(string configJson = null)
        {

            string json = configJson;
            // A null argument loads the bundled TextAsset named adsdkconfig from Resources
            // instead.
            if (configJson == null)
            {
                json = Resources.Load<TextAsset>("adsdkconfig").text;
                Debug.Log("=======使用广告默认配置!");
            }
            else
            {
                Debug.Log("=======使用广告服务器配置!");
            }


            // Fresh lists are assigned before parsing, so a JSON or enum parse error below leaves
            // them empty or partly filled rather than holding the old config.
            cn = new List<ItemRandomObject>();
            other = new List<ItemRandomObject>();
            AdConfig adConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<AdConfig>(json);
            oneAdPlayMaxCount = adConfig.oneAdPlayMaxCount;
            for (int i = 0; i < adConfig.cn.key.Length; i++)
            {

                // Config values are scaled by 100 into integer weights; for example, value 2
                // becomes 200.
                int w = adConfig.cn.value[i] * 100;
                string name = adConfig.cn.key[i];
                // Enum.Parse throws ArgumentException for a key that is not an ADTYPE name, which
                // stops the rest of the load.
                ADTYPE adTYPE = (ADTYPE)System.Enum.Parse(typeof(ADTYPE), name);

                cn.Add(new ItemRandomObject() { item = i, Weight = w, name = name,adtype = adTYPE  });
            }



            for (int i = 0; i < adConfig.other.key.Length; i++)
            {

                int w = adConfig.other.value[i] * 100;
                string name = adConfig.other.key[i];
                ADTYPE adTYPE = (ADTYPE)System.Enum.Parse(typeof(ADTYPE), name);

                other.Add(new ItemRandomObject() { item = i, Weight = w, name = name, adtype = adTYPE });
            }

        }
        /// <summary>
        /// Returns count items chosen in weighted random order. Each item scores its Weight plus 1
        /// plus a random number in [0, total); the scores are sorted high to low and the first
        /// count indexes are taken. With weights 0 and 10, total is 1 + 11 = 12 and the scores are
        /// 1 + r and 11 + s with r and s below 12, so the heavier item usually but not always comes
        /// first.
        /// </summary>
        public static List<T> GetRandomList<T>(List<T> list, int count) where T : RandomObject
        {
            // With a null list, a count at or above the list size, or a count that is not
            // positive, the input list itself is returned unshuffled.
            if (list == null || list.Count <= count || count <= 0)
                return list;
            int total = 0;
            for (int i = 0; i < list.Count; i++)
            {
                //权值 + 1 的原因：防止出现权值为0导致无法参与随机的极端情况
                total += (list[i].Weight + 1);
            }

            // Each call builds its own System.Random from GetRandomSeed, so rapid successive calls
            // do not share a clock-based seed.
            System.Random random = new System.Random(GetRandomSeed());
            List<KeyValuePair<int, int>> K_V = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < list.Count; i++)
            {
                //权值 + 1 的原因：防止出现权值为0导致无法参与随机的极端情况
                int randomWeight = (list[i].Weight + 1) + random.Next(0, total);
                K_V.Add(new KeyValuePair<int, int>(i, randomWeight));
            }
            // Sorts by score, highest first, so the best scores take the first places.
            K_V.Sort(delegate (KeyValuePair<int, int> kvp1, KeyValuePair<int, int> kvp2)
            {
                return kvp2.Value - kvp1.Value;
            });

            List<T> result = new List<T>();
            for (int i = 0; i < count; i++)
            {
                result.Add(list[K_V[i].Key]);
            }
            return result;
        }

        /// <summary>
        /// Makes a single weighted pick: it draws rangeNum in [0, total) and walks the list,
        /// subtracting each Weight until rangeNum falls inside one. With weights 30 and 10 and
        /// rangeNum 35, the first item fails because 35 is not below 30, rangeNum becomes 5, and
        /// the second item is chosen. The list must be non-empty, because element rangeIndex is
        /// read even when nothing matched.
        /// </summary>
        public static ItemRandomObject GetRandomItem2(List<ItemRandomObject> list)
        {
            int total = 0;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                total += list[i].Weight;
            }
            //随机一次，该值范围为0 - total
            int rangeNum = new System.Random(GetRandomSeed()).Next(0, total);

            //此次随机出来的权值所在范围，对应的数组下标
            int rangeIndex = 0;

            //遍历数组,获得这次随机落在区域所对应的数组下标
            for (int i = 0; i < count; i++)
            {
                // When total is 0, rangeNum is 0 and no item matches, so rangeIndex stays 0 and
                // the first item is returned.
                if (rangeNum < list[i].Weight)
                {
                    rangeIndex = i;
                    break;
                }
                rangeNum -= list[i].Weight;
            }

            Debug.LogFormat("恭喜获得一个{0}", list[rangeIndex].adtype.ToString());
            return list[rangeIndex];
        }

        /// <summary>
        /// Makes the single weighted pick used by AdIOS: randomNum in [0, sum) is matched against
        /// each item's slice [scope, scope + Weight). With weights 300, 300, 100 and randomNum 650,
        /// the slices are [0,300), [300,600) and [600,700), so the third item is returned.
        /// </summary>
        public static ItemRandomObject GetItemRandom3(List<ItemRandomObject> list)
        {
            int sum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                sum += list[i].Weight;
            }
            // Reseeds UnityEngine.Random's shared state from the clock on every call, which also
            // changes the sequence any other code using UnityEngine.Random sees afterwards.
            UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
            // Range with int arguments excludes the upper bound, and it returns 0 when sum is 0.
            int randomNum = UnityEngine.Random.Range(0, sum);
            int scope = 0;
            int index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (randomNum < list[i].Weight + scope && randomNum >= scope)
                {
                    index = i;
                    break;
                }
                else
                {
                    scope += list[i].Weight;
                }
            }

            // No slice matched, which happens when every weight is 0; an item is then taken from
            // Tools.RandomSortList(list) instead of by weight.
            if (index == -1)
            {

                return Tools.RandomSortList(list)[0];
            }

            return list[index];
        }


        #region 随机种子
        /// <summary>
        /// 随机种子1
        /// System.Random 如果在很短的时间连续new，会造成每次结果一样的情况，使用此方法可以得到随机因子
        /// 原因： 不传参情况下每次new的时候将获取一次系统时间，而时间是有精度的，导致随机重复
        /// 这里使用加密算法从系统熵值生成随机数
        /// </summary>
        /// <returns></returns>
        private static int GetRandomSeed()
        {
            // Draws four bytes from the cryptographic generator and reads them as an Int32;
            // negative values are valid seeds for System.Random.
            byte[] bytes = new byte[4];
            System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
            rng.GetBytes(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

        #endregion
    }

}
