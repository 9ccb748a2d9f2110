/*
 * Boots the game: Awake starts loading every asset bundle and waits in a coroutine, then Init
 * builds data, UI, managers and SDKs in a fixed order. Later calls move between the start window
 * and a mission, and reload per-mission saves through GameDataManager when the mission changes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one instance wakes, the last one wins.
    /// </summary>
    public static GameManager Instance { get; private set; }

    [Header("白包内购免费")]
    public bool IsBuyFree;

    [HideInInspector]
    public bool m_CanPay;

    private void Awake()
    {
        Instance = this;
        Application.targetFrameRate = 60;
        Application.backgroundLoadingPriority = ThreadPriority.High;
        Application.runInBackground = true;
        AssetBundleManager.Instance.Init();

        //预先加载并缓存资源
        AssetBundleNames[] _AssetBundleNames =
            (AssetBundleNames[])Enum.GetValues(typeof(AssetBundleNames));
        // Starts one async load per AssetBundleNames value; WaitForLoadAllAssetBundles polls until
        // they are all done before Init runs.
        for (int i = 0; i < _AssetBundleNames.Length; i++)
        {
            AssetBundleManager.Instance.LoadAssetBundleAsync(_AssetBundleNames[i]);
        }
        StartCoroutine(WaitForLoadAllAssetBundles());
        //Taptap登陆
        TapTapLogin.Init();
    }
    public void Init()
    {
        // Must run first: it loads the tables from the bundles and the settings that
        // LanguageManager and the windows read.
        GameDataManager.Init();
        // Marks the first mission open again on every launch.
        GameDataManager.SaveSetting("Mission0", "1");
        Instantiate(
            AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot"))
            .GetComponent<UIRoot>().Init();
        WindowManager.Instance.Init();
        MissionManager.Instance.Init();
        SoundManager.Instance.Init();
        LanguageManager.Instance.Init();
        SDK_Init.SDKInit(UIRoot.Instance.m_Canvas);

        // 内购类初始化
        StoreFactory.RestorePurchases();

        ServerBackInfo();
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);            
        // Reset to false on every launch, whatever was saved before.
        GameDataManager.IsBuyAd = false;

        EVVANOR.Tools.IsGooglePlayOrIOS();
    }
    public bool CanPay()
    {
        return m_CanPay;
    }

    /// <summary>
    /// With no bag window yet, the mission always loads. With one open, data reloads only for a
    /// different mission: starting mission 2 while LastMission is 2 keeps the loaded bag and window
    /// contents.
    /// </summary>
    public void StartMission(int MissionIndex)
    {
        Window_Bag _Window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (_Window == null)//背包道具显示为空
        {
            GameDataManager.GetMissionDatas(MissionIndex);
            GameDataManager.LastMission = MissionIndex;
        }
        else
        {
            if (MissionIndex != GameDataManager.LastMission)
            {
                GameDataManager.GetMissionDatas(MissionIndex);
                _Window.Clear();
                _Window.ResetBagInfo();
                GameDataManager.LastMission = MissionIndex;
            }
        }
        WindowManager.Instance.CloseWindow(WindowName.Window_Start);
        WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
        WindowManager.Instance.OpenWindow<Window_Common>(WindowName.Window_Common);
        MissionManager.Instance.OpenMission((MissionName)MissionIndex);

        EVVANORApp.Instance.StartNetWorkCheck = true;
    }

    /// <summary>
    /// Expects Window_Bag and Window_Start to exist already. It always reloads the mission; with
    /// IsSave false, LastMission stays as it was, but the "Mission"+index setting is still set to
    /// "1".
    /// </summary>
    public void GoTo(int MissionIndex, bool IsSave = true)
    {
        if (IsSave)
            GameDataManager.LastMission = MissionIndex;
        GameDataManager.GetMissionDatas(MissionIndex);
        Window_Bag _Window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        _Window.Clear();
        _Window.ResetBagInfo();
        MissionManager.Instance.OpenMission((MissionName)MissionIndex);
        GameDataManager.SaveSetting("Mission" + MissionIndex, "1");
        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).RefreshMission(MissionIndex);

    }

    public void BackToStart()
    {
        MissionManager.Instance.CloseMissionNow();
        WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
        WindowManager.Instance.CloseWindow(WindowName.Window_Common);
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    private void ServerBackInfo()
    {
        GameDataManager.ServerBackInfo = true;
        // The Unix epoch in local time. Subtracting its ticks from local now and dividing by 10^7
        // ticks per second gives whole seconds, so one day later gives 86400.
        var timeStamp = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
        long num3 = (DateTime.Now.Ticks - timeStamp.Ticks) / 10000000L;
        GameDataManager.ServerTime = num3;
        // The bool overload treats any non-empty value as set, so this first-run block writes "1"
        // and runs once per settings file.
        if (!GameDataManager.GetSetttingData("SaveInstallTime", false))
        {
            GameDataManager.SaveSetting("InstallTime", num3.ToString());
            GameDataManager.SaveSetting("SaveInstallTime", "1");
            GameDataManager.Gold = 5;
            DelayCallAction.Instance.DelayAction(3, () =>
            {
                GameAnalysis.FirstFreeGold();
            });
        }
        GameDataManager.IsShowAd = true;
        return;
    }

    public void GameTimeScale(float Scale)
    {
        Time.timeScale = Scale;
        // Pitch follows the time scale so audio speeds up and slows down with the game.
        SoundManager.Instance.m_ASBGM.pitch = SoundManager.Instance.m_ASEffect.pitch = Scale;
    }

    private IEnumerator WaitForLoadAllAssetBundles()
    {
        while (AssetBundleManager.Instance.IsLoadAseetBundle)
        {
            yield return 0;
        }
        Init();
    }

    private int clickCount = 0;
    public void ShowDebuPanel()
    {
        clickCount += 1;
        // The panel opens on the 51st call and on every call after it; the counter never resets.
        if (clickCount > 50)
            DebugPanel.ShowDebugPanel();
    }

    void OnApplicationPause(bool value)
    {
        if (value)
        {
            AntiAddiction.StandAlone.AntiAddiction.onStop();
        }
        else
        {
            AntiAddiction.StandAlone.AntiAddiction.onResume();
        }
    }
}
