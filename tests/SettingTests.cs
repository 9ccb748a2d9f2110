/*
 * Exercises the settings window (language cycling, sound, privacy pages), the first-run language
 * and consent flows, the link and rating windows and pause. Most checks read UI text, shared game
 * data or the captured log. Tests that change the system language, sound or consent restore it in
 * a finally block, because every class in the "Game" collection shares one game instance. The
 * consent tests also run a separate host over a data folder, and they read the PlayerPrefs and
 * Setting files it leaves behind.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Settings (language, sound, privacy pages), first-run consent, links, pause and the rating prompt.</summary>
[Collection("Game")]
public class SettingTests
{
    /// <summary>What the call logged.</summary>
    internal static string Logged(Action action)
    {
        // Only the log text appended by the action is returned, by slicing from the length taken
        // before the action ran.
        int from = Play.Log.Length;
        action();
        return Play.Log.Substring(from);
    }

    /// <summary>
    /// Resets both the system language and the game's chosen language to English and reloads the
    /// texts. The finally blocks call it so later tests see English labels.
    /// </summary>
    static void English()
    {
        Application.SetSystemLanguage(SystemLanguage.English);
        GameDataManager.Language = (int)LanaguageType.English;
        LanguageManager.Instance.GetLanguageInfo();
    }

    [Fact]
    public void TheLanguageButtonRelabelsTheWindowsTheSceneTextsAndTheStoreItems()
    {
        Play.Reset();
        try
        {
            Play.StartMission<Mission1>(0);
            Play.Common.Btn_BackToStart();
            var setting = Play.Window<Window_Setting>(WindowName.Window_Setting);
            Text label = Play.Add<Text>("Label");
            // Key "150" is the chapter title. A frame is run before the first assert so the new
            // label and store item pick up their texts.
            label.gameObject.AddComponent<LanguageText>().m_LanguageKey = "150";
            StoreItem item = Play.Add<Button>("StoreItem").gameObject.AddComponent<StoreItem>();
            item.m_ID = 1;
            Text title = Play.Part<Text>(item, "TitleText");
            Play.Part<Text>(item, "MoneyText");
            Play.Run(0.1f);
            Assert.Equal("Chapter 1", label.text);

            // Each click moves to the next language, so English becomes index 3 and every window,
            // scene label and store item is relabelled at once.
            setting.Btn_LanguageClick();
            Assert.Equal(3, GameDataManager.Language);
            Assert.Equal("Einstellungen", setting.m_TitleText.text);
            Assert.Equal("Kapitel 1", Play.Start.m_MissionName.text);
            Assert.Equal("Kapitel 1", Play.Common.m_MissionNameText.text);
            Assert.Equal("Kapitel 1", label.text);
            setting.Btn_LanguageClick();
            // A second click moves on again, and the store item's title switches along with the
            // scene labels.
            Assert.Equal("Глава 1", label.text);
            Assert.Contains("золота", title.text);
        }
        finally { English(); }
    }

    [Fact]
    public void TheFirstRunTakesTheSystemLanguageKeepsItAndKoreanWrapsToChinese()
    {
        Play.Reset();
        try
        {
            Application.SetSystemLanguage(SystemLanguage.German);
            // -1 means no language chosen yet, so Init takes the system language: German gives 3.
            GameDataManager.Language = -1;
            LanguageManager.Instance.Init();
            Assert.Equal(3, GameDataManager.Language);
            Application.SetSystemLanguage(SystemLanguage.Japanese);
            // A second Init with a different system language keeps the stored choice.
            LanguageManager.Instance.Init();
            Assert.Equal(3, GameDataManager.Language);

            // From index 7, one click of the language button wraps back to Chinese and relabels
            // the title screen.
            GameDataManager.Language = 7;
            Play.Start.Btn_SettingClick();
            Play.Window<Window_Setting>(WindowName.Window_Setting).Btn_LanguageClick();
            Assert.Equal((int)LanaguageType.Chinese, GameDataManager.Language);
            Assert.Equal("第一章", Play.Start.m_MissionName.text);
        }
        finally { English(); }
    }

    [Fact]
    public void TheSoundButtonStopsAndRestartsTheMusicAndTheTitleHonoursIt()
    {
        Play.Reset();
        Play.Start.Btn_SettingClick();
        var setting = Play.Window<Window_Setting>(WindowName.Window_Setting);
        AudioSource bgm = SoundManager.Instance.m_ASBGM;
        try
        {
            // Turning sound off saves the flag, stops the music and labels the button OFF.
            setting.Btn_SoundClick();
            Assert.False(GameDataManager.IsOpenSound);
            Assert.False(bgm.isPlaying);
            Assert.Equal("OFF", setting.m_SoundText.text);
            // After the half-second toggle animation, the knob sits at x = 23 and the trigger
            // takes clicks again.
            Play.Run(0.5f);
            Assert.Equal(23f, setting.m_SoundBtnTrans.anchoredPosition.x);
            Assert.True(setting.m_SoundTrigger.raycastTarget);

            // Reopening the title must not restart the music while sound is off.
            WindowManager.Instance.CloseWindow(WindowName.Window_Start);
            WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
            Assert.False(bgm.isPlaying);

            setting.Btn_SoundClick();
            Assert.True(GameDataManager.IsOpenSound);
            Assert.True(bgm.isPlaying);
            Assert.Equal("ON", setting.m_SoundText.text);
        }
        finally { GameDataManager.IsOpenSound = true; }
    }

    [Fact]
    public void TheTitlesSettingsShowThePrivacyRowWhoseButtonsOpenTheirOwnPages()
    {
        Play.Reset();
        Play.Start.Btn_SettingClick();
        var setting = Play.Window<Window_Setting>(WindowName.Window_Setting);
        // Opened from the title, the settings show the privacy row and hide the other row, and
        // each privacy button opens its own page.
        Assert.True(setting.m_PrivacyGo.activeSelf);
        Assert.False(setting.m_HorizontalGo.activeSelf);
        Assert.Contains("[AppUtils] ShowWeb http://gamestudio.example/privacy_cn.html", Logged(setting.Btn_Privacy));
        Assert.Contains("[AppUtils] ShowWeb http://gamestudio.example/terms_cn.html", Logged(setting.Btn_Terms));

        // The same settings window, reached again by leaving a mission, shows the other row
        // instead.
        WindowManager.Instance.CloseWindow(WindowName.Window_Setting);
        Play.StartMission<Mission1>(0);
        Play.Common.Btn_BackToStart();
        Assert.False(setting.m_PrivacyGo.activeSelf);
        Assert.True(setting.m_HorizontalGo.activeSelf);
    }

    [Fact]
    public void AChineseFirstRunAsksConsentOnceAndKeepsTheAnswer()
    {
        string data = Path.Combine(GameFixture.DataPath, "privacy");
        // A Chinese first run shows the consent dialog, and the script's "ok" accepts it.
        string first = Play.RunHost(data, "EVVANOR PrivacyCall ok\n", "Chinese");
        Assert.Contains("[AppUtils] Privacy: 欢迎使用我们的游戏", first);
        Assert.Contains("links: 《用户协议》,《隐私政策》;http://norvario.example/terms_cn.html,http://norvario.example/privacy_cn.html", first);
        // Consent is kept in two places: the GamePrivacyOk pref and the IsPrivacyOk entry of the
        // Setting file.
        Assert.Contains("\"GamePrivacyOk\":1", File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
        var setting = JsonUtility.FromJson<SerializationDictionary<string, string>>(File.ReadAllText(Path.Combine(data, "Setting"))).ToDictionary();
        Assert.Equal("True", setting["IsPrivacyOk"]);

        // The second run reuses the same data folder, so it skips the dialog and only logs that
        // consent was already given.
        string second = Play.RunHost(data, "", "Chinese");
        Assert.DoesNotContain("[AppUtils] Privacy", second);
        Assert.Contains("协议同意了", second);
    }

    [Fact]
    public void ThePrivacyDialogIsOnlyForChineseAndNotOnceAnswered()
    {
        Play.Reset();
        bool agreed = false;
        try
        {
            Application.SetSystemLanguage(SystemLanguage.English);
            // Under English and Traditional Chinese the dialog is not shown, and the agree
            // callback is not called either.
            EVVANORApp.Instance.ShowPrivacy(null, () => agreed = true);
            Application.SetSystemLanguage(SystemLanguage.ChineseTraditional);
            EVVANORApp.Instance.ShowPrivacy(null, () => agreed = true);
            Assert.False(agreed);
            Application.SetSystemLanguage(SystemLanguage.ChineseSimplified);
            // With consent already stored, Simplified Chinese shows no dialog but calls the
            // callback at once.
            PlayerPrefs.SetInt("GamePrivacyOk", 1);
            EVVANORApp.Instance.ShowPrivacy(null, () => agreed = true);
            Assert.DoesNotContain("[AppUtils] Privacy", Play.Log);
            Assert.Contains("Privacy 显示过了", Play.Log);
            Assert.True(agreed);
        }
        finally
        {
            Application.SetSystemLanguage(SystemLanguage.English);
            // The consent pref is shared, so it is cleared for the tests that follow.
            PlayerPrefs.SetInt("GamePrivacyOk", 0);
        }
    }

    [Fact]
    public void TheLikeButtonsOpenTheLinkWindowWhoseButtonsOpenTheirAddresses()
    {
        Play.Reset();
        Play.Start.Btn_Like();
        var link = Play.Window<Window_Link>(WindowName.Window_Link);
        Assert.True(link.gameObject.activeInHierarchy);
        // The three buttons each log one OpenURL, in the order they are pressed.
        Assert.Equal("OpenURL https://store.example/app/10001\nOpenURL https://www.taptap.com/developer/10000\nOpenURL https://weibo.com/u/1000000000/\n",
            Logged(() => { link.Btn_Link(); link.Btn_TapTap(); link.Btn_Weibo(); }));
        WindowManager.Instance.CloseWindow(WindowName.Window_Link);
        Play.Start.Btn_SettingClick();
        // The settings window's like button opens the same link window that the title's button
        // opened.
        Play.Window<Window_Setting>(WindowName.Window_Setting).Btn_Like();
        Assert.True(link.gameObject.activeInHierarchy);
    }

    [Fact]
    public void PauseStopsTimeMusicAndBannerAndShowsTheCubeAdUntilClosed()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        AudioSource bgm = SoundManager.Instance.m_ASBGM;
        // Opening the pause window sets the time scale to 0, stops the music, shows the cube ad
        // and hides the banner. Closing it undoes all of these.
        string log = Logged(() => WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause));
        var pause = Play.Window<Window_Pause>(WindowName.Window_Pause);
        Assert.True(pause.IsOpen);
        Assert.Equal(0, Time.timeScale);
        Assert.False(bgm.isPlaying);
        Assert.Contains("[TT_AD] showCubeAd", log);
        Assert.Contains("[TT_AD] hideBannerAd", log);

        log = Logged(() => WindowManager.Instance.CloseWindow(WindowName.Window_Pause));
        Assert.False(pause.IsOpen);
        Assert.Equal(1, Time.timeScale);
        Assert.True(bgm.isPlaying);
        Assert.Contains("[TT_AD] hideCubeAd", log);

        // The game's time scale also sets the music pitch, so 0.5 slows both. It is put back to 1
        // for later tests.
        GameManager.Instance.GameTimeScale(0.5f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.5f, bgm.pitch);
        GameManager.Instance.GameTimeScale(1);
    }

    [Fact]
    public void TheRatingPromptOpensTheStorePageAndEitherWayGoesBackToTheTitle()
    {
        Play.Reset();
        Play.StartMission<Mission1>(0);
        var aprise = WindowManager.Instance.OpenWindow<Window_Aprise>(WindowName.Window_Aprise);
        Assert.Equal("Do you like the game? Please rate it!", aprise.m_ContentText.text);
        // Rating opens the store page, closes the prompt, ends the mission and shows the title
        // again.
        Assert.Contains("OpenURL https://store.example/app/10001", Logged(aprise.Btn_Aprise));
        Assert.False(aprise.gameObject.activeSelf);
        Assert.Null(MissionManager.Instance.m_MissionNow);
        Assert.True(Play.Start.gameObject.activeInHierarchy);

        Play.StartMission<Mission1>(0);
        WindowManager.Instance.OpenWindow<Window_Aprise>(WindowName.Window_Aprise);
        // Closing the prompt without rating opens no page, but it still ends the mission and
        // returns to the title.
        Assert.DoesNotContain("OpenURL", Logged(() => WindowManager.Instance.CloseWindow(WindowName.Window_Aprise)));
        Assert.Null(MissionManager.Instance.m_MissionNow);
        Assert.True(Play.Start.gameObject.activeInHierarchy);
    }
}
