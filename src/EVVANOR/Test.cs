/*
 * Start initialises EVVANORApp with m_canvas, then installs handlers for restored purchases,
 * notification clicks, reward-ad close and a video-name event; each handler writes to m_Text or
 * the log. The public methods each make one call into AdManager, IAPManager, EVVANORApp, Tools or
 * one of the two tracking adapters, mostly with fixed literal arguments, and several write their
 * outcome into m_Text. The three delegate assignments in Start replace any handler set earlier, so
 * the last Test to run Start owns them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EVVANOR;
using EVVANOR.GetData;

namespace EVVANOR
{
    public class Test : MonoBehaviour
    {

        public Canvas m_canvas;
        public Text m_Text;

        void Start()
        {

            EVVANORApp.Instance.Init(m_canvas);

            // Only the success branch reacts, so a failed restore leaves m_Text unchanged.
            IAPManager.Instance.OnExtraGameData = (bool isSuc, IAPResult iAPResult) =>
            {
                if (isSuc)
                {
                    Debug.Log("-----补单----购买成功! " + iAPResult.ID);

                    string backStr = "商品:" + iAPResult.ID + "--补单--" + "购买成功!";
                    m_Text.text = backStr;
                }

            };

            // Replaces any previous click handler and shows the ID of the clicked notification.
            LocalNotification.OnNotificationClick = (ID) =>
            {
                Debug.Log("============OnNotificationClick======================:" + ID);

                m_Text.text = "这是点击通知的ID:" + ID;

            };

            // Reward-ad close is handled twice: once through this AdManager delegate and once
            // through the RewardClose event posted via EventCenter. Both write the same text, so
            // it appears whichever path fires.
            AdManager.OnRewardClose = () =>
            {
                m_Text.text = "激励视频关闭了";
            };

            EventCenter.SetEvent(this, EventCenterName.RewardClose, (obj) =>
            {
                m_Text.text = "激励视频关闭了";
            }
            );

            // Tools caches the version code after its first non-null read, so this call and
            // Btn_Buy fetch it from the native side only once.
            Debug.Log(EVVANOR.Tools.GetAppVersionCode());

     

            Debug.Log("=========Test.Start()==============");

            // The payload is cast to string, so posting PlayVideoName with any other type throws
            // InvalidCastException inside this handler.
            EventCenter.AddEvent(this, EventCenterName.PlayVideoName, (obj) =>
             {
                 string s = (string)obj;
                 Debug.LogFormat("=========================播放 {0} 广告", s);
             }
            );
        }


        private void GdtRewarded(bool flag)
        {
            m_Text.text = "广点通 发放奖励物品";
        }
        private void AdmobRewarded(bool flag)
        {
            m_Text.text = "admob 发放奖励物品";
        }

        public void Btn_Buy()
        {
            Debug.Log(EVVANOR.Tools.GetAppVersionCode());
            // Buys product 1; on success the returned ID is shown, and on failure nothing changes.
            IAPManager.Instance.BuyProduct(1, (bool isSuc, IAPResult iAPResult) =>
            {
                if (isSuc)
                {
                    Debug.Log("购买成功!");

                    string backStr = "商品:" + iAPResult.ID + "购买成功!";
                    m_Text.text = backStr;
                }
            });
        }



        public void Btn_ShowBanner() {
            AdManager.Instance.ShowBannerAd();
        }

   

        public void Btn_HideBanner() {
            AdManager.Instance.HideBannerAd();
            m_Text.text = "隐藏底部广告";
        }

        public void ShowPrivacy()
        {
            // Passes null and false through unchanged; the agreement callback only logs.
            EVVANORApp.Instance.ShowPrivacy(null, () => { Debug.Log("你同意了用户协议!"); }, false);
        }

        public void ShowWeb(string Url)
        {
            EVVANORApp.Instance.ShowWeb(Url);
        }

        public void Btn_ShowInter() {
            // The interstitial is shown only when IsInterAdOk reports it ready; otherwise the call
            // just logs.
            if (AdManager.Instance.IsInterAdOk())
            {
                AdManager.Instance.ShowInterstitialAd();
            }
            else
            {
                Debug.Log("插页广告未准备好");
            }
       
        }

        public void Btn_ShowCubeAd()
        {
            // These two buttons call AdManager's ShowClueAd and HideClueAd.
            AdManager.Instance.ShowClueAd();
        }

        public void Btn_HideCubeAd()
        {
            AdManager.Instance.HideClueAd();
        }

        public void Btn_ShowRewardAd() {
            if (AdManager.Instance.IsRewardAdOk(ADTYPE.A_Auto))
            {
                // The callback ignores flag, so the reward text appears whenever it is invoked;
                // the request is made only when IsRewardAdOk returns true.
                AdManager.Instance.ShowRewardAd(
                       (bool flag) => {
                           m_Text.text = "服务器配置广告->发放了奖励";
                       }, 
                       ADTYPE.A_Config);
            }
        }
        public void Btn_VungleRewardAd()
        {
            // Nothing happens unless this ad type reports ready.
            if (AdManager.Instance.IsRewardAdOk(ADTYPE.A_VungleAd))
            {
                Debug.Log("-----ad----");

                AdManager.Instance.ShowRewardAd(
                       (bool flag) => {
                           Debug.Log("发放奖励物品");
                       },
                       ADTYPE.A_VungleAd);
            }
      
        }
        public void Btn_ShowFeedAd()
        {
            AdManager.Instance.ShowExpressFeedAd();
        }
        public void Btn_HideFeedAd()
        {
            AdManager.Instance.HideExpressFeedAd();
        }


        public void IsBreak()
        {
           bool b = false;
            // On Android, b comes from the package list and the expected signing hash. On iOS it
            // comes from IsBreak_IOS, which returns false, and on other platforms b stays false.
            if(Application.platform == RuntimePlatform.Android)
            {
                 List<string> l = new List<string>();
                l.Add("com.norvario.dective.gg10");      
                string keystore = "YOUR_KEYSTORE_SHA1";
                b = Tools.IsBreak_Android(l, keystore);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                List<string> l = new List<string>();
                l.Add("YOUR_TEAM_ID");
                b = Tools.IsBreak_IOS(l);
            }
        }

        //检查本地通知是否打开了
        public void Btn_IsNotificationOpen()
        {
            // Delegates to AndroidJavaClassMgr through Tools and shows which state it reports.
            if (Tools.IsNotificationOpen())
            {
                m_Text.text = "通知打开了";
            }
            else
            {
                m_Text.text = "通知未打开";
            }
        }
        //打开设置
        public void Btn_OpenNotificationSetting()
        {
            Tools.OpenNotificationSetting();
        }


        private void OnApplicationPause(bool pause)
        {
            // Pause and resume only write log lines here.
            if (pause)
            {
                Debug.Log("=============!!!添加通知!!!================");
           
            }
            else
            {
                Debug.Log("=============!!!取消通知!!!================");
            }
        }

        #region 传神

        public void Btn_InitBDTrack()
        {
            // The register event goes through DelayCallAction and is sent 0.5 seconds after
            // InitBDTrack returns, not immediately.
            BDTrackAdapter.InitBDTrack( "YOUR_APP_ID", "miaoxingrendamaoxian", false);

            DelayCallAction.Instance.DelayStart(0.5f, () => {
                BDTrackAdapter.registerEvent("cn_teacher");
            });

       

        }

        /// <summary>
        /// Per-instance counter starting at 0 and incremented before each report, so the first
        /// update sends level 1 and the second sends level 2.
        /// </summary>
        int level;
        public void Btn_loginEvent()
        {

            BDTrackAdapter.loginEventByMethod("teacher_login");
        }
        public void Btn_updateLevelEvent()
        {
            level++;
            BDTrackAdapter.updateLevelEventWithLevel(level);

        }

        public void Btn_questEvent()
        {
            BDTrackAdapter.questEventWithQuestID("questid_1", "questtype_type", "questname_name", 1, "first_quest");

        }

        public void Btn_checkoutEvent()
        {
            // Sends fixed literal item values; the checkout and purchase calls share the same item
            // identifiers.
            BDTrackAdapter.checkoutEvent("buy_hp", "hp", "hp_1", 1, 1);
        }
        public void Btn_purchaseEvent()
        {
            BDTrackAdapter.purchaseEvent("buy_hp", "hp", "hp_1", 1, "watch_ad", 1);
        }
        public void Btn_EventV3()
        {

            // A one-entry parameter map is built fresh for each call.
            Dictionary<string, string> paramDict = new Dictionary<string, string>();
            paramDict["lookvideo1"] = "testvalue";

            BDTrackAdapter.EventV3("test_eventid", paramDict);

        }

        #endregion

        #region 广点通

        /// <summary>
        /// 广点通GDT的接口
        /// </summary>
        /// <param name="index"></param>
        public void Btn_GDTActionTrack(int index)
        {

            //初始化
            if (index == 0)
            {
                // Each index from 0 to 13 makes one report call and returns, and any other index
                // does nothing. Index 0 is the init call, which carries the action-set ID and the
                // key.
                GDTActionTrackAdapter.initGDTAction("YOUR_USER_ACTION_SET_ID", "YOUR_SECRET_KEY", false);

                return;
            }
            //上报App激活事件
            if (index == 1)
            {
                GDTActionTrackAdapter.registerEventByMethod("APP");
                return;
            }
            //登录接口
            if (index == 2)
            {
                GDTActionTrackAdapter.loginEventByMethod("APPLogin");
                return;
            }
            //绑定社交账号入口
            if (index == 3)
            {
                GDTActionTrackAdapter.reportBindSocialAccountEventByMethod("QQ");
                return;
            }
            //任务完成接口 
            if (index == 4)
            {
                GDTActionTrackAdapter.reportFinishQuestActionWithQuestID("1_1001", "Level", "Level1", 2, "第二节点");

                return;
            }
            //角色创建接口
            if (index == 5)
            {
                GDTActionTrackAdapter.reportCreateRoleActionWithRole("CreateRole001");

                return;
            }

            //角色升级达成接口
            if (index == 6)
            {
                GDTActionTrackAdapter.reportUpgradeLevelActionWithLevel(1);
                return;
            }

            //浏览页面加载完成接口（可根据实际产品特性选择上报方式）
            if (index == 7)
            {
                GDTActionTrackAdapter.reportViewContentActionWithContentType("皮肤", "皮肤1号", "P_1001");
                return;
            }

            //商品（游戏关卡）信息加入下载任务接口（可根据实际产品特性选择上报方式）
            if (index == 8)
            {
                GDTActionTrackAdapter.reportAddingToCartActionWithContentType("皮肤", "皮肤1号", "P_1001", 1);

                return;
            }

            //下载关键步骤完成接口
            if (index == 9)
            {
                GDTActionTrackAdapter.reportCheckoutActionWithContentType("皮肤", "皮肤1号", "P_1001", 1, true, "金币", "USD");

                return;
            }

            //完成购买动作接口（procuctid可为数字）
            if (index == 10)
            {
                GDTActionTrackAdapter.reportPurchaseActionWithContentType("皮肤", "皮肤1号", "P_1001", 1, "微信", "USD", 1L);

                return;
            }

            //绑定支付方式入口
            if (index == 11)
            {
                GDTActionTrackAdapter.reportAddPaymentChannelActionWithChannel("支付宝");

                return;
            }
            if (index == 12)
            {
                GDTActionTrackAdapter.reportRateActionWithRate(4.5f);

                return;
            }
            if (index == 13)
            {
                // The last branch needs no return, since nothing follows it.
                GDTActionTrackAdapter.reportShareActionWithChannel("QQ");
            }
        }

        #endregion

    }

}
