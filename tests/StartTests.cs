/*
 * Covers the hosted start-up and the helpers the game relies on: lazy window creation, main-thread
 * dispatch, the login and payment checks, the Java bridge and a material-scrolling effect. The
 * host test runs a separate game from a command script, and it checks both the console output and
 * the Setting file left in its data folder.
 */
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start, and the rules of the window, mission and thread helpers the game rests on.</summary>
[Collection("Game")]
public class StartTests
{
    [Fact]
    public void TheHostStartsOnTheTitleAndAFirstRunGetsFiveGold()
    {
        string data = Path.Combine(GameFixture.DataPath, "start");
        // The script mixes bad input (a non-numeric wait and a non-integer argument) with Escape,
        // pause, resume and a valid chapter step. Each bad command prints its error and the run
        // goes on.
        string output = Play.RunHost(data, "wait x\nWindow_Start Btn_MissionNext abc\nkey Escape\npause\nresume\nWindow_Start Btn_MissionNext 1\n");
        Assert.Contains("wait takes a number of seconds, not \"x\"\ncommands:", output);
        Assert.Contains("Btn_MissionNext takes Int32, not \"abc\"", output);
        Assert.Contains("[AntiAddiction] onStop", output);
        Assert.Contains("[AntiAddiction] onResume", output);
        Assert.Contains("[Window_Start]\n  m_MissionName: Chapter 1", output);
        Assert.Contains("m_MissionName: Chapter 2", output);
        // The first run saves the install flag and the 5 starting gold to the Setting file.
        var setting = JsonUtility.FromJson<SerializationDictionary<string, string>>(File.ReadAllText(Path.Combine(data, "Setting"))).ToDictionary();
        Assert.Equal("1", setting["SaveInstallTime"]);
        Assert.Equal("5", setting["Gold"]);
    }

    [Fact]
    public void AWindowIsMadeOnceAndIsNullUntilOpened()
    {
        Play.Reset();
        // A window does not exist until first opened. Closing it only deactivates it, and opening
        // again returns the same instance.
        Assert.Null(Play.Window<Window_Link>(WindowName.Window_Link));
        Window_Link link = WindowManager.Instance.OpenWindow<Window_Link>(WindowName.Window_Link);
        WindowManager.Instance.CloseWindow(WindowName.Window_Link);
        Assert.False(link.gameObject.activeSelf);
        Assert.Same(link, WindowManager.Instance.OpenWindow<Window_Link>(WindowName.Window_Link));
        Assert.True(link.gameObject.activeInHierarchy);
        WindowManager.Instance.CloseWindow(WindowName.Window_Link);
    }

    [Fact]
    public void LoomRunsWorkFromAnotherThreadOnTheMainThread()
    {
        int mainThread = System.Environment.CurrentManagedThreadId, ranOn = -1;
        // Queued work does not run on the worker thread. It waits for the main thread's frame
        // loop, which Play.Run drives.
        Task.Run(() => EVVANOR.Loom.QueueOnMainThread(o => ranOn = System.Environment.CurrentManagedThreadId)).Wait();
        Assert.Equal(-1, ranOn);
        Play.Run(0.1f);
        Assert.Equal(mainThread, ranOn);
    }

    [Fact]
    public void TapTapLoginAnswersAnAdultAndAllowsPaying()
    {
        bool loggedIn = false;
        TapTapLogin.Login(() => loggedIn = true);
        Assert.True(loggedIn);
        bool? blocked = null;
        // A pay check for 6 answers false, meaning the payment is not blocked.
        TapTapLogin.checkPayLimit(6, b => blocked = b);
        Assert.False(blocked);
    }

    [Fact]
    public void TheJavaSideGivesThePackageAndShowsThePrivacyDialog()
    {
        Play.Reset();
        Assert.Equal("com.norvario.standin", AndroidJavaClassMgr.Instance.GetPackageName2());
        AndroidJavaClassMgr.Instance.ShowPrivacy("Title", "Content", "A;u", "OK");
        Assert.Contains("Content", Play.Log);
    }

    [Fact]
    public void HotAirScrollsItsMaterialOnTheFrameLoop()
    {
        var go = new GameObject("HotAir", typeof(Image));
        // The object stays inactive while the fields are set, so the effect starts with them.
        go.SetActive(false);
        HotAir hot = go.AddComponent<HotAir>();
        hot.m_XOffset = 1;
        hot.m_Time = 2;
        go.SetActive(true);
        Play.Run(1);
        float x = go.GetComponent<Image>().material.GetFloat("_DistortionScrollX");
        // With offset 1 and time 2, one second of frames is expected to scroll X to about 0.5.
        Assert.InRange(x, 0.4f, 0.6f);
        Object.Destroy(go);
        Play.Run(0.1f);
    }
}
