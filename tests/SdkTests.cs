/*
 * Drives the SDK-facing code (ads, the offline alert, the server clock, analytics, app pause,
 * notifications and the debug and test panels) and checks it through the text it logs and the
 * analytics records it appends. Each case resets shared game state with Play.Reset or restores the
 * statics it changes in a finally block. It must, because every class in the "Game" collection
 * shares one process-wide game, so xUnit runs them one after another. The host-driven cases
 * instead run a separate game over a data folder and a command script, and they read its whole
 * console output.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EVVANOR;
using Norvario.SDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The SDK layer (ads, the network alert, server time, analytics, app pause) and the debug and test panels.</summary>
[Collection("Game")]
public class SdkTests
{
    /// <summary>
    /// Shares the log-slicing helper of SettingTests, so both classes measure log output the same
    /// way.
    /// </summary>
    static string Logged(Action action) { return SettingTests.Logged(action); }

    /// <summary>
    /// Returns only the analytics records appended while the action ran. It does this by taking the
    /// count first and skipping that many, so records from earlier tests never match.
    /// </summary>
    static string[] RecordsOf(Action action)
    {
        int from = TalkingDataGA.Records.Count;
        action();
        return TalkingDataGA.Records.Skip(from).ToArray();
    }

    /// <summary>
    /// A pop-up shows the banner ad, and its close button, like opening a paid chat, hides it.
    /// </summary>
    [Fact]
    public void TheBannerShowsWithAPopHidesOnItsCloseAndInAChatAndTheBackKeyQuitsNothing()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var pop = Play.Add<PopBase>("PopAdTest");
        Assert.Contains("[TT_AD] showBannerAd", Logged(pop.Btn_Open));
        Assert.Contains("[TT_AD] hideBannerAd", Logged(pop.Btn_Close));
        Assert.Contains("[TT_AD] hideBannerAd", Logged(() => Window_Chat.ChargeStartChat("4", false)));

        // Releasing Escape must not ask the engine to quit, and it must not throw.
        Engine.ReleaseKey(KeyCode.Escape);
        Play.Run(0.1f);
        Assert.False(Engine.QuitRequested);
        Assert.DoesNotContain("[Exception]", Play.Log);
    }

    [Fact]
    public void TheInterstitialWaitsSixMinutesThenShowsOnceWhenAMissionOpens()
    {
        Play.Reset();
        // The wait is started and then set to 360 seconds, so the first mission start only logs
        // the remaining wait and shows no full-screen ad.
        AdManager.Instance.ShowInterstitialAd_WaitTime();
        AdManager.Instance.SetInterstitialAdWaitTime(360);
        string log = Logged(() => Play.StartMission<Mission1>(0));
        Assert.DoesNotContain("[TT_AD] showFullScreenVideoAd", log);
        Assert.Contains("插页剩余等待时间", log);

        GameManager.Instance.BackToStart();
        // Once 360 seconds have passed, the next mission start shows the ad. The start after that
        // does not, so each elapsed wait allows a single showing.
        Play.Run(360);
        Assert.Contains("[TT_AD] showFullScreenVideoAd", Logged(() => Play.StartMission<Mission1>(0)));
        GameManager.Instance.BackToStart();
        Assert.DoesNotContain("[TT_AD] showFullScreenVideoAd", Logged(() => Play.StartMission<Mission1>(0)));
    }

    [Fact]
    public void WithNoNetworkAStartedMissionShowsTheExitAlertOnceInTheDeviceLanguageAndWithANetworkNoneAndAsksTheServerTime()
    {
        string data = Path.Combine(GameFixture.DataPath, "network");
        // The script waits on the title, opens the mission panel, waits, then answers button 1 of
        // the alert. Japanese is passed as the device language.
        string output = Play.RunHost(data, "wait 4\nWindow_Start Btn_OpenMissionPanel\nwait 7\nEVVANOR AlertCallBack 1\nwait 1\n", "Japanese");
        int start = output.IndexOf("> Window_Start Btn_OpenMissionPanel");
        // No alert may come before the mission panel is opened, so the output is cut at that
        // command.
        Assert.DoesNotContain("[AppUtils] Alert", output.Substring(0, start));
        Assert.Single(Regex.Matches(output, "Alert: ネットワークエラー"));
        Assert.Contains("[1] クローズ", output);
        // Answering the alert's only button ends the run before the last wait is echoed, and no
        // server time is asked for without a network.
        Assert.DoesNotContain("> wait 1", output);
        Assert.DoesNotContain("服务器时间", output);

        // The "-up" data folder and a reachable local network give the opposite result: no alert,
        // and the server time is requested.
        output = Play.RunHost(data + "-up", "Window_Start Btn_OpenMissionPanel\nwait 7\n", null, "ReachableViaLocalAreaNetwork");
        Assert.DoesNotContain("[AppUtils] Alert", output);
        Assert.Contains("服务器时间", output);
    }

    [Fact]
    public void ServerTimeIsTheLocalClockAtOnceAndTheAnswerOfAnNtpServer()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Before any NTP answer, the server time comes from the local clock, so it lies within the
        // last hour up to now.
        Assert.InRange(GetServerData.NTPServerTime, now - 3600, now);
        Assert.False(GetServerData.HaveNetWork);
        Assert.False(GetServerData.IsGetServerTime);

        int saved = GetServerData.NTPServerTime;
        // GetTime is private, so it is reached by reflection and pointed at a fake NTP server on
        // loopback port 123.
        MethodInfo getTime = typeof(GetServerData).GetMethod("GetTime", BindingFlags.NonPublic | BindingFlags.Static);
        try
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123)))
            {
                Task<byte> server = Task.Run(() =>
                {
                    IPEndPoint from = null;
                    byte[] request = udp.Receive(ref from);
                    var answer = new byte[48];
                    // 2208988800 is the number of seconds from 1900 to the Unix epoch, because NTP
                    // timestamps count from 1900.
                    uint seconds = 1893456000u + 2208988800u; // 2030-01-01 00:00 UTC, counted from 1900
                    // NTP sends big-endian numbers, so the little-endian bytes are reversed.
                    // Offset 40 holds the transmit timestamp's seconds field of the 48-byte
                    // packet.
                    BitConverter.GetBytes(seconds).Reverse().ToArray().CopyTo(answer, 40);
                    udp.Send(answer, 48, from);
                    return request[0];
                });
                Assert.True((bool)getTime.Invoke(null, new object[] { "localhost" }));
                // 0x1B is the usual first byte of an NTP client request (version 3, client mode),
                // and the fake server hands that byte back for this check.
                Assert.Equal(0x1B, server.Result);
            }
            // The answer, minus the 1900 offset, becomes the Unix time 1893456000, and the fetched
            // flag is set.
            Assert.Equal(1893456000, GetServerData.NTPServerTime);
            Assert.True(GetServerData.IsGetServerTime);

            GetServerData.NTPServerTime = saved;
            // With the socket disposed, a second query returns false and leaves the restored time
            // untouched.
            Assert.False((bool)getTime.Invoke(null, new object[] { "localhost" }));
            Assert.Equal(saved, GetServerData.NTPServerTime);
        }
        finally
        {
            // The finally block restores the static clock and the flag, so later tests start with
            // no fetched server time.
            GetServerData.NTPServerTime = saved;
            GetServerData.IsGetServerTime = false;
        }
    }

    [Fact]
    public void AnalyticsRecordsTheStartTheFirstGoldAndOnlyHigherLevels()
    {
        Play.Reset();
        Play.Run(3);
        // The first seconds after a reset record the analytics start, an anonymous account and the
        // five-gold new-player reward.
        Assert.Contains("OnStart YOUR_TALKINGDATA_APP_ID C_TapTap", TalkingDataGA.Records);
        Assert.Contains("SetAccountType ANONYMOUS", TalkingDataGA.Records);
        Assert.Contains("OnReward 5 新玩家送金币", TalkingDataGA.Records);

        // SetLevel is recorded only when the mission's level is above the stored UserLevel. From
        // 0, mission 1 records level 1 and stores it. From 5 it records nothing.
        PlayerPrefs.SetInt("UserLevel", 0);
        Assert.Contains("SetLevel 1", RecordsOf(() => Play.StartMission<Mission1>(0)));
        Assert.Equal(1, PlayerPrefs.GetInt("UserLevel"));
        PlayerPrefs.SetInt("UserLevel", 5);
        GameManager.Instance.BackToStart();
        Assert.DoesNotContain("SetLevel 1", RecordsOf(() => Play.StartMission<Mission1>(0)));
        // UserLevel lives in shared PlayerPrefs, so it is put back to 0 for the other tests.
        PlayerPrefs.SetInt("UserLevel", 0);
    }

    [Fact]
    public void AnalyticsRecordsGoldFromVideoAndRatingAndGoldSpentOnASkip()
    {
        Play.Reset();
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        var cw = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
        // The confirm window is set up for the video reward first. The rating reward below reuses
        // the same window instance.
        cw.ShowADConfirm(2);
        // The frame is run after the button so the reward's deferred work can append its record.
        string[] records = RecordsOf(() => { cw.Btn_CWYes(); Play.Run(0.1f); });
        Assert.Contains("OnEvent 看视频得金币 {看视频得提示=1}", records);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowAppraiseConfirm(3);
        Assert.Contains("OnEvent 评价送金币 {评价送金币=1}", RecordsOf(cw.Btn_CWYes));
        Assert.Equal(10, GameDataManager.Gold);

        Play.StartMission<Mission1>(0);
        Play.Common.ShowSkip("M1Box", () => { });
        // A paid skip inside a mission is recorded as a purchase that carries the puzzle's name.
        Assert.Contains("OnPurchase 跳过谜题:M1Box 1 3", RecordsOf(Play.Common.Btn_Skip));
    }

    [Fact]
    public void AnalyticsRecordsAChargeRequestAndItsSuccessOnlyWhenPaid()
    {
        Play.Reset();
        bool? paid = null;
        // By default the payment answers unpaid. The callback then gets false, one charge request
        // naming the product is recorded, and no success is recorded.
        string[] records = RecordsOf(() => { GameAnalysis.IAPBuyProduct_Analysis(1, (ok, result) => paid = ok); Play.Run(0.1f); });
        Assert.False(paid);
        Assert.Single(records, r => r.StartsWith("OnChargeRequest ") && r.Contains(" 商品_10金币 "));
        Assert.DoesNotContain(records, r => r.StartsWith("OnChargeSuccess"));
        try
        {
            // AnswerPaid is a static switch, so the finally block turns it off again even if the
            // purchase throws.
            NorvarioIAP.AnswerPaid = true;
            records = RecordsOf(() => { GameAnalysis.IAPBuyProduct_Analysis(1, (ok, result) => paid = ok); Play.Run(0.1f); });
        }
        finally { NorvarioIAP.AnswerPaid = false; }
        Assert.True(paid);
        // The order id is the second space-separated field of the request record, and the success
        // record must carry the same id.
        string order = records.Single(r => r.StartsWith("OnChargeRequest ")).Split(' ')[1];
        Assert.Contains("OnChargeSuccess " + order, records);
    }

    [Fact]
    public void AnObserverMayRemoveItselfWhileItsNotificationIsSentAndTheOthersStillHearIt()
    {
        var once = new object();
        int heardOnce = 0, heard = 0;
        // This observer removes itself from inside its own callback during the first dispatch.
        NotificationCenter.Instance.addObserver(o => { heardOnce++; NotificationCenter.Instance.RemoveObserver(once); }, once, NotificationName.RefreshGlod);
        NotificationCenter.Instance.addObserver(o => heard++, this, NotificationName.RefreshGlod);
        try
        {
            NotificationCenter.Instance.DoNotificationCenter(NotificationName.RefreshGlod);
            // The second dispatch shows the removal held: the self-removing observer was called
            // once, while the other one ran on both sends.
            NotificationCenter.Instance.DoNotificationCenter(NotificationName.RefreshGlod);
        }
        finally
        {
            // Both observers are removed in finally, so none of this test's callbacks leak into
            // later notifications.
            NotificationCenter.Instance.RemoveObserver(once);
            NotificationCenter.Instance.RemoveObserver(this);
        }
        Assert.Equal(1, heardOnce);
        Assert.Equal(2, heard);
    }

    [Fact]
    public void AShortTimeReadsInMinutesAndSecondsAndALongOneInAllItsHours()
    {
        // Under an hour the time reads as zero-padded minutes and seconds. From one hour on, the
        // hours come first, unpadded and not wrapped at 24, so 90061 seconds is 25 h 1 min 1 s,
        // "25:01:01".
        Assert.Equal("01:05", Tools.FormatTime1(65));
        Assert.Equal("1:00:00", Tools.FormatTime1(3600));
        Assert.Equal("25:01:01", Tools.FormatTime1(90061));
    }

    [Fact]
    public void PausingAndResumingTheAppStopsAndResumesTheAntiAddictionTimer()
    {
        Play.Reset();
        // Pausing the app stops the anti-addiction timer, and resuming starts it again.
        Assert.Contains("[AntiAddiction] onStop", Logged(() => Engine.ApplicationPause(true)));
        Assert.Contains("[AntiAddiction] onResume", Logged(() => Engine.ApplicationPause(false)));
    }

    [Fact]
    public void TheDebugButtonsUnlockEveryMissionAndAddGold()
    {
        Play.Reset();
        Play.Start.Btn_UnlockAll();
        Play.Start.Btn_AddGold();
        // After a reset the player has 5 gold, and the add-gold debug button brings it to 505.
        // Unlock-all marks Mission0 to Mission4 as unlocked.
        Assert.Equal(505, GameDataManager.Gold);
        for (int i = 0; i < 5; i++) Assert.True(GameDataManager.GetSetttingData("Mission" + i, false));
        Play.Start.Btn_OpenMissionPanel();
        Assert.True(Play.Start.m_MissionSelectPanel.activeSelf);
    }

    [Fact]
    public void TheDebugPanelOpensOnTheFiftyFirstTapWithTwoButtonsThatDoNothing()
    {
        Play.Reset();
        // Fifty taps open nothing, and the panel appears only on the fifty-first. A frame is run
        // after each step because the panel is created and destroyed across frames.
        for (int i = 0; i < 50; i++) Play.Start.Btn_DebuPanel();
        Play.Run(0.1f);
        Assert.Null(GameObject.Find("NorvarioDebugPanel(Clone)"));
        Play.Start.Btn_DebuPanel();
        Play.Run(0.1f);
        GameObject panel = GameObject.Find("NorvarioDebugPanel(Clone)");
        Transform group = panel.transform.Find("DebugPanel/BtnGroup");
        Assert.Equal(new[] { "内购调试", "添加金币" }, group.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text));
        // Pressing both panel buttons leaves gold at the reset value of 5.
        foreach (Transform button in group) button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(5, GameDataManager.Gold);
        panel.transform.Find("DebugPanel/Btn_Close").GetComponent<Button>().onClick.Invoke();
        Play.Run(0.1f);
        Assert.Null(GameObject.Find("NorvarioDebugPanel(Clone)"));
    }

    [Fact]
    public void TheSdkTestPanelBuysUnpaidShowsAConfigChosenRewardedAdAndCallsTheTrackers()
    {
        Play.Reset();
        // EventCenter keeps its listeners in a private static dictionary. The RewardClose list is
        // copied before the panel registers, so the finally block can put the earlier listeners
        // back.
        var listeners = (IDictionary)typeof(EventCenter).GetField("notifyDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var rewardClose = (IList)listeners["RewardClose"];
        object[] kept = rewardClose.Cast<object>().ToArray();
        var test = new GameObject("SdkTest").AddComponent<EVVANOR.Test>();
        try
        {
            test.m_Text = Play.Part<Text>(test, "m_Text");
            Play.Run(0.1f);
            Assert.Contains("=========Test.Start()==============", Play.Log);

            test.Btn_Buy();
            Play.Run(0.1f);
            // The test purchase goes through the IAP layer and is answered unpaid, so no success
            // message appears.
            Assert.Contains("[NorvarioIAP] BuyProduct 1 1 6 10金币 -> unpaid", Play.Log);
            Assert.DoesNotContain("购买成功", Play.Log);

            test.Btn_ShowRewardAd();
            // The rewarded ad is chosen from config. The frame run afterwards lets the close event
            // reach the panel's text.
            Assert.Contains("即将播放广告: A_TTAd", Play.Log);
            Play.Run(0.1f);
            Assert.Equal("激励视频关闭了", test.m_Text.text);

            test.Btn_InitBDTrack();
            test.Btn_loginEvent();
            test.Btn_EventV3();
            // Every tracker action index from 0 to 13 is called, and none may log an exception.
            for (int i = 0; i < 14; i++) test.Btn_GDTActionTrack(i);
            Play.Run(1);
            Assert.DoesNotContain("[Exception]", Play.Log);
        }
        finally
        {
            UnityEngine.Object.Destroy(test.gameObject);
            // The finally block clears the static reward-close callback and the panel's events,
            // then re-adds the saved listeners so later tests hear RewardClose as before.
            AdManager.OnRewardClose = null;
            EventCenter.RemoveEvent(test);
            foreach (object listener in kept) rewardClose.Add(listener);
            Play.Run(0.1f);
        }
    }

    [Fact]
    public void TheAiBeiPayTestsOnGUIButtonPaysThroughTheAiBeiSdkWhichAnswersUnpaid()
    {
        var go = new GameObject("AiBeiTest");
        go.AddComponent<AiBeiIAPTest>();
        Play.Run(0.1f);
        // Engine.Click presses an OnGUI button by its label and reports whether that button was
        // drawn. The pay test answers "not paid" exactly once.
        string log = Logged(() => { Assert.True(Engine.Click("payTest")); Play.Run(0.1f); });
        Assert.Single(Regex.Matches(log, "product 1: not paid"));
        UnityEngine.Object.Destroy(go);
        Play.Run(0.1f);
        // Once the object is destroyed, its button is no longer drawn, so the click fails.
        Assert.False(Engine.Click("payTest"));
    }
}
