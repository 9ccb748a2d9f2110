/*
 * Tests of everything that spends or grants gold, run in the shared "Game" collection, so they go
 * one at a time in a single started game. Each test calls Play.Reset, then drives the UI by
 * calling button handlers directly. Play.Run is called wherever a start-up or an answer is handled
 * on a later frame. The checks cover gold, saved settings, window texts, the toast, Play.Log and
 * the analytics records, and the asserts take 5 gold as the amount after a reset. Tests that
 * switch static state (the paid answer, an observer, the IAP callback, http_proxy) put it back in
 * finally blocks.
 */
using System;
using System.IO;
using Norvario.SDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Gold: hints, the skip, the store and its purchases, pending orders, rewarded ads, rating, gift codes.
/// </summary>
[Collection("Game")]
public class GoldTests
{
    /// <summary>
    /// A property rather than a field, so each use looks the window up again after the steps before
    /// it opened or reopened it.
    /// </summary>
    static Window_CW Dialog { get { return Play.Window<Window_CW>(WindowName.Window_CW); } }

    static Window_Store Store { get { return Play.Window<Window_Store>(WindowName.Window_Store); } }

    /// <summary>
    /// Needs both a found window and activeInHierarchy, so a window that exists but is deactivated,
    /// or sits under an inactive parent, counts as closed.
    /// </summary>
    static bool IsOpen(WindowName name)
    {
        WindowBase window = Play.Window<WindowBase>(name);
        return window != null && window.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Reads the floating label's current string; tests blank it first so an equality check sees
    /// only the toast their own step produced.
    /// </summary>
    static string Toast { get { return UIRoot.Instance.m_FloatingText.text; } }

    /// <summary>The store opened from the open mission, its items started.</summary>
    static Window_Store OpenStoreInMission()
    {
        Play.StartMission<Mission1>(0);
        Play.Common.Btn_Shop();
        // A frame must pass so the store's items run their start-up before Buy searches
        // m_StoreItems.
        Play.Run();
        // Clears any earlier toast so Toast later reflects only what a purchase shows.
        UIRoot.Instance.m_FloatingText.text = "";
        return Store;
    }

    /// <summary>
    /// Clicks the store item whose m_ID equals id through its Button, as a tap would, then runs a
    /// frame for answers handled later; an id with no item makes Array.Find return null and the
    /// call throws NullReferenceException.
    /// </summary>
    static void Buy(Window_Store store, int id)
    {
        Array.Find(store.m_StoreItems, item => item.m_ID == id).GetComponent<Button>().onClick.Invoke();
        Play.Run();
    }

    [Fact]
    public void BuyingAHintTakesItsGoldSavesItAndShowsItsPictureAndText()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        // Opens the hint window on its first panel, with the price question shown and the hint
        // text still hidden.
        Play.Common.Btn_Help();
        var tip = Play.Window<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
        Assert.Equal("Spend 2 gold for a hint?", tip.firstCcontentText.text);
        Assert.False(tip.m_TipText.gameObject.activeInHierarchy);
        // Buys the first hint: 5 gold minus its price 2 leaves 3, and the bought id 1_1 is written
        // to the GameTips file.
        tip.Btn_FirstPanelBuyTip();
        Assert.Equal(3, GameDataManager.Gold);
        Assert.False(tip.firstCcontentText.gameObject.activeInHierarchy);
        Assert.Contains("\"1_1\"", FileManager.ReadFile("GameTips"));
        Assert.Equal("Tip1_1", tip.m_TipImage.sprite.name);
        Assert.Equal("Use the broom under the bed to get the knife.", tip.m_TipText.text);
        // The record holds the hint id 1_1 and ends with 2, the gold just taken.
        Assert.Contains("OnPurchase 购买提示:1_1 1 2", TalkingDataGA.Records);
        tip.OnBtnNextTouch(); // past the last bought hint: buys the next
        // The second hint costs 2 as well: 3 − 2 = 1.
        Assert.Equal(1, GameDataManager.Gold);
        Assert.Equal("1_2", tip.m_PicName.text);
        tip.OnBtnPreTouch();
        Assert.Equal("1_1", tip.m_PicName.text);
    }

    [Fact]
    public void AHintNeedsItsGoldAndNothingChangesWhenNoneIsLeft()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        // 1 gold is below the 2 a hint costs, so the buy must fail.
        GameDataManager.Gold = 1;
        Play.Common.Btn_Help();
        Play.Window<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip).Btn_FirstPanelBuyTip();
        // A failed buy replaces the hint window with the gold dialog and saves no hint.
        Assert.Equal("Not enough gold.", Dialog.m_CWContent.text);
        Assert.False(Dialog.m_CWYesText.gameObject.activeInHierarchy || Dialog.m_CWNoText.gameObject.activeInHierarchy);
        Assert.False(IsOpen(WindowName.Window_AlreadyBuyTip));
        Assert.Equal(1, GameDataManager.Gold);
        Assert.Empty(TipManager.Instance.GetMissionAreadyBuyTips(1));

        // 10 gold buys all three hints of mission 1: 10 − 3 × 2 = 4.
        GameDataManager.Gold = 10;
        Play.Common.Btn_Help();
        var tip = Play.Window<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
        tip.Btn_FirstPanelBuyTip();
        tip.OnBtnNextTouch();
        tip.OnBtnNextTouch();
        Assert.Equal(4, GameDataManager.Gold); // all three of mission 1 bought
        // With no fourth hint, Next at the last one has nothing to buy and nowhere to move.
        tip.OnBtnNextTouch();
        Assert.Equal(4, GameDataManager.Gold);
        Assert.Equal("1_3", tip.m_PicName.text);
        Assert.False(tip.m_BtnNextImage.gameObject.activeSelf);
    }

    [Fact]
    public void TheOlderHintListUnlocksAPictureForGold()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var tips = WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips);
        // The asserts tie list item 1 to the saved flag Level0Tip1 and item 0 to Level0Tip0.
        tips.Btn_ItemClick(1);
        Assert.Equal("Spend 2 gold for a hint?", Dialog.m_CWContent.text);
        // Confirming pays 2 of the 5 gold, saves the unlock flag and opens the picture panel.
        Dialog.Btn_CWYes();
        Assert.Equal(3, GameDataManager.Gold);
        // The window's own gold label is refreshed with the new count, not only the saved value.
        Assert.Equal("3", tips.m_GoldCountText.text);
        Assert.True(GameDataManager.GetSetttingData("Level0Tip1", false));
        Assert.Equal("Level0Tip1", tips.m_TipPic.sprite.name);
        Assert.True(tips.m_TipPanel.activeSelf);
        tips.Btn_CloseTip();
        tips.Btn_ItemClick(1); // unlocked: opens at once, free
        Assert.True(tips.m_TipPanel.activeSelf);
        Assert.Equal(3, GameDataManager.Gold);
        // Cancelling the dialog for item 0 leaves its unlock flag unset.
        tips.Btn_ItemClick(0);
        Dialog.Btn_CWCancel();
        Assert.False(GameDataManager.GetSetttingData("Level0Tip0", false));
        tips.Btn_CloseWindow();
    }

    [Fact]
    public void TheOlderHintListAsksForGoldItCannotTake()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        GameDataManager.Gold = 1;
        // With 1 gold, item 1 cannot be paid, so the dialog offers gold instead of the hint.
        WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips).Btn_ItemClick(1);
        Assert.Equal("Not enough gold.", Dialog.m_CWContent.text);
        Dialog.Btn_CWYes(); // "get gold": to the store
        // Going to the store closes the hint list first.
        Assert.False(IsOpen(WindowName.Window_Tips));
        Assert.True(IsOpen(WindowName.Window_Store));
        Assert.False(GameDataManager.GetSetttingData("Level0Tip1", false));
        Assert.Equal(1, GameDataManager.Gold);
    }

    /// <summary>Mission 1's box with the three turnip slices placed: the skip is offered.</summary>
    static M1Box BoxReadyToSkip()
    {
        Play.StartMission<Mission1>(0);
        MissionManager.Instance.OpenBagPop("M1Box");
        // The slice is given and selected before the triggers are clicked, so each click places
        // one.
        Play.Give("M1TurnipSlice");
        Play.Select("M1TurnipSlice");
        var box = MissionManager.Instance.m_MissionNow.GetComponentInChildren<M1Box>();
        // Clicks on trigger slots 0, 1 and 2 place the three slices; only then is the skip shown.
        for (int i = 0; i < 3; i++) box.Btn_TriggerClick(i);
        Assert.True(Play.Common.m_SkipBtn.activeSelf);
        // x3 is the skip price: the skip test goes from 5 gold to 2.
        Assert.Equal("x3", Play.Common.m_SkipNumText.text);
        return box;
    }

    [Fact]
    public void SkippingTheBoxTakesItsPriceAndOpensIt()
    {
        Play.Reset();
        M1Box box = BoxReadyToSkip();
        // 5 − 3 = 2 gold left, and the box's opening is saved as the operation flag OpenM1Box.
        Play.Common.Btn_Skip();
        Assert.Equal(2, GameDataManager.Gold);
        Assert.True(GameDataManager.GetOpreationData("OpenM1Box"));
        Assert.False(box.m_CloseGo.activeSelf);
        Assert.False(Play.Common.m_SkipBtn.activeSelf);
        Assert.False(Play.Common.m_SkipText.gameObject.activeInHierarchy || Play.Common.m_SkipNumText.gameObject.activeInHierarchy);
        // The record ends with 3, the price taken, as the hint's ends with 2.
        Assert.Contains("OnPurchase 跳过谜题:M1Box 1 3", TalkingDataGA.Records);
    }

    [Fact]
    public void SkippingWithoutEnoughGoldShowsTheDialogAndKeepsTheBoxShut()
    {
        Play.Reset();
        M1Box box = BoxReadyToSkip();
        // 2 gold is one short of the 3 the skip costs.
        GameDataManager.Gold = 2;
        Play.Common.Btn_Skip();
        Assert.Equal("Not enough gold.", Dialog.m_CWContent.text);
        Assert.Equal(2, GameDataManager.Gold);
        Assert.False(GameDataManager.GetOpreationData("OpenM1Box"));
        // The cover stays active: the failed skip leaves the puzzle unsolved.
        Assert.True(box.m_CloseGo.activeSelf);
    }

    [Fact]
    public void TheStoreOpensFromEachEntryWithThePaidLayoutAndTheGold()
    {
        Play.Reset();
        Play.Start.Btn_Store();
        // A frame runs so the store's items start and fill their texts before they are read.
        Play.Run();
        Assert.True(IsOpen(WindowName.Window_Store));
        Assert.True(Store.m_GoldGo.activeSelf);
        Assert.False(Store.m_FreeGo.activeSelf);
        Assert.False(Store.m_BtnAppraiseText.gameObject.activeInHierarchy); // before Mission1Finish
        // A reset game shows 5 gold.
        Assert.Equal("5", Store.m_GoldCount.text);
        Assert.True(Store.m_ProductPromotion.activeSelf);
        // The countdown is formatted hh:mm:ss and, this soon after a reset, shows fewer than four
        // but at least two hours left.
        Assert.Matches(@"^0[23]:\d\d:\d\d$", Store.m_ProductPromotion.transform.Find("TimeText").GetComponent<Text>().text);
        Assert.Equal("10 Gold", Store.m_StoreItems[0].transform.Find("NumText").GetComponent<Text>().text);
        // Item 0 is the 10-gold product, priced 6, matching the price logged when product 1 is
        // bought.
        Assert.Equal("6元", Store.m_StoreItems[0].transform.Find("MoneyText").GetComponent<Text>().text);
        Store.Btn_CloseWindow();

        // The settings window's store button opens the store; settings is then closed directly
        // through WindowManager.
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting).Btn_Store();
        Assert.True(IsOpen(WindowName.Window_Store));
        WindowManager.Instance.CloseWindow(WindowName.Window_Setting);
        Store.Btn_CloseWindow();
        Play.StartMission<Mission1>(0);
        // The in-mission routes to the store: the shop button, the hint window's Go Store, the
        // older hint list's Buy Gold, and yes in the not-enough-gold dialog.
        Action[] entries =
        {
            () => Play.Common.Btn_Shop(),
            () => { Play.Common.Btn_Help(); Play.Window<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip).Btn_GoStore(); },
            () => WindowManager.Instance.OpenWindow<Window_Tips>(WindowName.Window_Tips).Btn_BuyGold(),
            () => { Window_CW.OpenWindow().ShowGoldNotEnough(); Dialog.Btn_CWYes(); },
        };
        // Each route must leave the store open; closing it after each keeps the next check from
        // seeing the previous opening.
        foreach (Action entry in entries)
        {
            entry();
            Assert.True(IsOpen(WindowName.Window_Store));
            Store.Btn_CloseWindow();
        }
    }

    [Fact]
    public void ThePromotionShowsForFourHoursFromInstallUntilBought()
    {
        Play.Reset();
        Play.Start.Btn_Store();
        Play.Run();
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Saves an install time installedAgo seconds in the past, copies the promotion item so it
        // starts afresh and decides its visibility, runs frames, then destroys the copy and
        // returns it for its activeSelf.
        Func<long, GameObject> promotion = installedAgo =>
        {
            GameDataManager.SaveSetting("InstallTime", (now - installedAgo).ToString());
            GameObject item = UnityEngine.Object.Instantiate(Store.m_ProductPromotion);
            // 0.1 s of frames lets the copy's start-up run and read the saved InstallTime.
            Play.Run(0.1f);
            UnityEngine.Object.Destroy(item);
            return item;
        };
        // 1 hour after install is inside the window; 14401 s is one second past 4 × 3600 = 14400,
        // so the item is hidden.
        Assert.True(promotion(3600).activeSelf);
        Assert.False(promotion(14401).activeSelf);
        // A bought promotion hides the item even inside the four hours.
        GameDataManager.SaveSetting("BuyPromotion", "1");
        Assert.False(promotion(3600).activeSelf);
        Play.Run(0.1f);
        Store.Btn_CloseWindow();
    }

    [Fact]
    public void APaidProductGrantsItsGoldRemovesAdsOrEndsThePromotion()
    {
        Play.Reset();
        Window_Store store = OpenStoreInMission();
        int refreshed = 0;
        // Counts RefreshGlod notifications; the observer is registered with this test as owner so
        // finally can remove it.
        NotificationCenter.Instance.addObserver(o => refreshed++, this, NotificationName.RefreshGlod);
        // Makes every purchase answer paid; it is static, so finally puts it back to false, the
        // unpaid answer the other tests expect.
        NorvarioIAP.AnswerPaid = true;
        try
        {
            Buy(store, 1);
            // The pay limit is checked before the purchase call, and the payment is reported after
            // it.
            Assert.Contains("[AntiAddiction] checkPayLimit 600 -> 1025", Play.Log);
            Assert.Contains("[NorvarioIAP] BuyProduct 1 1 6 10金币 -> paid", Play.Log);
            Assert.Contains("[AntiAddiction] paySuccess 600", Play.Log);
            // 5 + 10 = 15.
            Assert.Equal(15, GameDataManager.Gold);
            Assert.Equal("You got 10 gold!", Dialog.m_CWContent.text);
            Assert.Equal("15", store.m_GoldCount.text);
            // The gold refresh is broadcast exactly once for one purchase.
            Assert.Equal(1, refreshed);
            Dialog.Btn_CWYes();

            // Product 4 removes ads and grants no gold, so gold stays 15 and the purchase is
            // confirmed by a toast.
            Buy(store, 4);
            Assert.Equal("Ads removed", Toast);
            Assert.Equal(15, GameDataManager.Gold);
            Assert.True(GameDataManager.IsBuyAd);

            // The promotion grants 50 gold (15 → 65), is saved as bought and hides its store item.
            Buy(store, (int)StoreID.Promotion);
            Assert.Equal(65, GameDataManager.Gold);
            Assert.True(GameDataManager.GetSetttingData("BuyPromotion", false));
            Assert.False(store.m_ProductPromotion.activeSelf);
            Dialog.Btn_CWYes();

            // A second product bought before the first one's answer comes: each grants its own gold.
            Array.Find(store.m_StoreItems, item => item.m_ID == 1).GetComponent<Button>().onClick.Invoke();
            // The click above starts product 1 without a frame; Buy then clicks product 2 and
            // runs: 65 + 10 + 30 = 105.
            Buy(store, 2);
            Assert.Equal(105, GameDataManager.Gold);
        }
        finally
        {
            NorvarioIAP.AnswerPaid = false;
            NotificationCenter.Instance.RemoveObserver(this);
            // Shows again the promotion item that the paid promotion hid.
            store.m_ProductPromotion.SetActive(true);
        }
    }

    [Fact]
    public void AnUnpaidOrPayLimitedPurchaseGrantsNothing()
    {
        Play.Reset();
        Window_Store store = OpenStoreInMission();
        // With the paid answer left false, the purchase comes back unpaid: a failure is logged,
        // and neither gold nor a dialog follows.
        Buy(store, 1);
        Assert.Contains("[NorvarioIAP] BuyProduct 1 1 6 10金币 -> unpaid", Play.Log);
        Assert.Contains("购买失败!", Play.Log);
        Assert.Equal(5, GameDataManager.Gold);
        Assert.False(IsOpen(WindowName.Window_CW));

        TapTapLogin.onAntiAddictionResult(1020, "limit"); // the SDK's answer for a player at the limit
        // The answer is acted on in a frame, so Run comes before the checks.
        Play.Run();
        Assert.Equal("支付受限!", Toast);
        Assert.Equal(2, Play.Log.Split("[NorvarioIAP] BuyProduct").Length); // the one unpaid attempt only
        Assert.Equal(5, GameDataManager.Gold);
    }

    [Fact]
    public void APurchaseResultWithNoOneWaitingIsDeliveredAsAPendingOrder()
    {
        Play.Reset();
        Play.Start.Btn_Restore(); // restores nothing
        Play.Run();
        Assert.Equal(5, GameDataManager.Gold);
        Assert.DoesNotContain("[NorvarioIAP]", Play.Log);

        IAPManager iap = IAPManager.Instance;
        // Keeps the callback the start set, to put it back after the test clears it.
        Action<bool, IAPResult> restore = iap._extraGameData;
        NorvarioIAP.AnswerPaid = true;
        try
        {
            // With a null callback nobody waits for the result, so it goes through the kept
            // _extraGameData callback: 5 + 30 = 35.
            iap.BuyProduct(2, null);
            Play.Run();
            Assert.Equal(35, GameDataManager.Gold);
            Assert.Equal("You got 30 gold!", Dialog.m_CWContent.text);

            iap._extraGameData = null; // a result that comes before the start set the callback waits
            iap.BuyProduct(1, null);
            // 0.1 s is short of the 3 s poll, so nothing is granted yet.
            Play.Run(0.1f);
            iap._extraGameData = restore;
            Assert.Equal(35, GameDataManager.Gold);
            Play.Run(3.5f); // IAPManager.TimeDown looks every 3 s
            // The pending product 1 is found by the poll: 35 + 10 = 45.
            Assert.Equal(45, GameDataManager.Gold);
        }
        finally
        {
            NorvarioIAP.AnswerPaid = false;
            // Put back even when an assert fails, since IAPManager.Instance is one shared object.
            iap._extraGameData = restore;
        }
    }

    [Fact]
    public void AnUnpaidPendingResultGrantsNothing()
    {
        Play.Reset();
        // Unlike the paid case above, an unpaid result with nobody waiting leaves gold at 5 and
        // opens no dialog.
        IAPManager.Instance.BuyProduct(2, null);
        Play.Run();
        Assert.Contains("[NorvarioIAP] BuyProduct 2 2 12 30金币 -> unpaid", Play.Log);
        Assert.Equal(5, GameDataManager.Gold);
        Assert.False(IsOpen(WindowName.Window_CW));
    }

    [Fact]
    public void AWatchedRewardedAdGivesOneGold()
    {
        Play.Reset();
        Window_Store store = OpenStoreInMission();
        // The free-gold button asks first; the ad is shown only after yes.
        store.Btn_FreeGold();
        Assert.Equal("Watch an ad to get 1 gold?", Dialog.m_CWContent.text);
        Dialog.Btn_CWYes();
        // A frame runs so the ad's result is applied before gold is checked.
        Play.Run();
        Assert.Contains("[TT_AD] showRewardAd (watched)", Play.Log);
        Assert.Equal(6, GameDataManager.Gold);
        // Each watched ad adds one to the saved ad counter that the next test limits on.
        Assert.Equal(1, GameDataManager.AdCount);
        Assert.Equal("6", store.m_GoldCount.text);
        Assert.Equal("You got 1 gold!", Toast);
        Assert.Contains("OnEvent 看视频得金币 {看视频得提示=1}", TalkingDataGA.Records);
        store.Btn_CloseWindow();
        // The mission screen's own free-gold button takes the same route: 6 + 1 = 7 and a second
        // counted ad.
        Play.Common.Btn_FreeGold();
        Dialog.Btn_CWYes();
        Play.Run();
        Assert.Equal(7, GameDataManager.Gold);
        Assert.Equal(2, GameDataManager.AdCount);
    }

    [Fact]
    public void TheStoreHidesFreeGoldAfterFiveAdsAndRefusesAfterTwenty()
    {
        Play.Reset();
        // At 5 watched ads the store still offers free gold; at 6 it hides it.
        GameDataManager.AdCount = 5;
        Play.Start.Btn_Store();
        Assert.True(Store.m_FreeGoldBtn.activeSelf);
        Store.Btn_CloseWindow();
        GameDataManager.AdCount = 6;
        Play.Start.Btn_Store();
        Assert.False(Store.m_FreeGoldBtn.activeSelf || Store.m_BtnFreeGoldText.gameObject.activeInHierarchy);
        // Called directly at 21, past the twenty the test name gives, the handler refuses and
        // shows no ad.
        GameDataManager.AdCount = 21;
        Store.Btn_FreeGold();
        Assert.Equal("You have watched all the ads available.", Dialog.m_CWContent.text);
        Dialog.Btn_CWYes();
        Play.Run();
        Assert.DoesNotContain("showRewardAd", Play.Log);
        Assert.Equal(5, GameDataManager.Gold);
    }

    [Fact]
    public void RatingTheGameOpensTheLinkAndGivesOneGold()
    {
        Play.Reset();
        // Marks mission 1 as finished, which the next test shows is needed for the rating offer.
        GameDataManager.SaveSetting("Mission1Finish", "True");
        Play.Start.Btn_Store();
        Store.Btn_Appraise();
        Assert.Equal("Rate the game to get 1 gold?", Dialog.m_CWContent.text);
        // Yes opens the rating link and pays 1 gold at once, with no frame run: 5 + 1 = 6.
        Dialog.Btn_CWYes();
        Assert.Contains("OpenURL " + AppConst.LikeUrl, Play.Log);
        Assert.Equal(6, GameDataManager.Gold);
        Assert.Equal("6", Store.m_GoldCount.text);
        Assert.True(GameDataManager.IsAppraise);
        // Once rated, the offer is hidden in the store that is still open.
        Assert.False(Store.m_AppraiseGo.activeSelf);
        Assert.Contains("OnEvent 评价送金币 {评价送金币=1}", TalkingDataGA.Records);
    }

    [Fact]
    public void TheRatingOfferShowsOnlyAfterMissionOneAndUntilRated()
    {
        Play.Reset();
        Play.Start.Btn_Store();
        Assert.False(Store.m_AppraiseGo.activeSelf);
        Store.Btn_CloseWindow();
        GameDataManager.SaveSetting("Mission1Finish", "True");
        Play.Start.Btn_Store();
        Assert.True(Store.m_AppraiseGo.activeSelf);
        Store.Btn_CloseWindow();
        // Rated: neither the paid-layout nor the free-layout rating offer shows.
        GameDataManager.IsAppraise = true;
        Play.Start.Btn_Store();
        Assert.False(Store.m_AppraiseGo.activeSelf);
        Assert.False(Store.m_FreeAppraiseGo.activeSelf);
    }

    /// <summary>Sends the code from the gift window to the server stand-in on 127.0.0.1 (through http_proxy).</summary>
    static void SendGiftCodes(string codes, params string[] typed)
    {
        // Each call writes its own code file; each line is a code and a product number, e.g.
        // WELCOME 3.
        string file = Path.Combine(GameFixture.DataPath, "codes-" + Guid.NewGuid().ToString("N"));
        // CreateDirectory does nothing when the folder exists, so this is safe to repeat on every
        // call.
        Directory.CreateDirectory(GameFixture.DataPath);
        File.WriteAllText(file, codes);
        var server = new GiftCodeServer();
        server.Start(0, file);
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        // WWW reads http_proxy when each request is made, so this sends the gift request to the
        // local server; the old value is kept for the finally block.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
        try
        {
            Play.Start.Btn_MoreGame();
            var gift = Play.Window<Window_GiftKey>(WindowName.Window_GiftKey);
            // Each code is typed and sent, and a frame runs after it so its answer is handled
            // before the next.
            foreach (string code in typed)
            {
                gift.m_InputField.text = code;
                gift.Btn_Ok();
                Play.Run();
            }
        }
        finally
        {
            // Restored before the server stops, whether or not sending threw.
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            server.Stop();
        }
    }

    [Fact]
    public void AGiftCodeGrantsItsProductsGold()
    {
        Play.Reset();
        // WELCOME maps to product 3, whose 100 gold gives 5 + 100 = 105.
        SendGiftCodes("WELCOME 3\n", "WELCOME");
        Assert.Contains("[GiftServer] gameid=WELCOME -> {\"code\":0,\"num\":\"3\"}", Play.Log);
        Assert.Equal(105, GameDataManager.Gold);
        Assert.Equal("You got 100 gold!", Dialog.m_CWContent.text);
        // The loading overlay is off once the answer is handled.
        Assert.False(UIRoot.Instance.m_TransLoading.activeSelf);
    }

    [Fact]
    public void AClaimedOrUnknownGiftCodeGrantsNothing()
    {
        Play.Reset();
        // Cleared so the toast check sees only this test's message.
        UIRoot.Instance.m_FloatingText.text = "";
        // WELCOME (product 1) can be claimed once; the repeat and the unknown NOPE get the same
        // refusal.
        SendGiftCodes("WELCOME 1\n", "WELCOME", "WELCOME", "NOPE");
        // Split gives one more piece than there are matches: 3 pieces means the refusal answer was
        // logged twice.
        Assert.Equal(3, Play.Log.Split("{\"code\":1,\"num\":\"0\"}").Length);
        Assert.Equal("兑换码不存在或已领取", Toast);
        // 5 + 10 = 15, from product 1's grant.
        Assert.Equal(15, GameDataManager.Gold); // the first only
    }
}
