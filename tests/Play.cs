using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// What a player and the engine do, for the tests: frames, a fresh title screen, starting a mission, the bag,
/// scene objects added to the open mission as its scene would hold them, and the log.
/// </summary>
public static class Play
{
    static readonly StringBuilder s_Log = new StringBuilder();

    static Play()
    {
        Console.SetOut(new LogWriter());
    }

    /// <summary>Everything logged since the last Reset.</summary>
    public static string Log { get { lock (s_Log) return s_Log.ToString(); } }

    public static void Run(float seconds = 1) { Engine.Run(seconds); }

    /// <summary>Back to the title with the saves deleted (Btn_DeleteInfos), 5 gold, English, windows closed.</summary>
    public static void Reset()
    {
        if (MissionManager.Instance.m_MissionNow != null) GameManager.Instance.BackToStart();
        foreach (WindowName name in Enum.GetValues(typeof(WindowName)))
            if (name != WindowName.Window_Start) WindowManager.Instance.CloseWindow(name);
        Time.timeScale = 1;
        Start.Btn_CloseMissionPanel();
        Start.Btn_DeleteInfos();
        GameDataManager.Gold = 5;
        GameDataManager.Language = (int)LanaguageType.English;
        Run();
        lock (s_Log) s_Log.Clear();
    }

    public static Window_Start Start { get { return Window<Window_Start>(WindowName.Window_Start); } }

    public static Window_Bag Bag { get { return Window<Window_Bag>(WindowName.Window_Bag); } }

    public static Window_Common Common { get { return Window<Window_Common>(WindowName.Window_Common); } }

    public static T Window<T>(WindowName name) where T : WindowBase { return WindowManager.Instance.GetWindow<T>(name); }

    /// <summary>Starts the mission of that index from the title, as the mission panel's buttons do.</summary>
    public static T StartMission<T>(int index) where T : MissionBase
    {
        GameDataManager.SaveSetting("Mission" + index, "1");
        Start.RefreshMission(index);
        Start.Btn_MissionNext(0);
        Start.Btn_MissionClick();
        Run();
        return (T)MissionManager.Instance.m_MissionNow;
    }

    /// <summary>Puts the item in the bag as a scene operation does.</summary>
    public static BagItem Give(string item)
    {
        BagItem slot = Bag.GetItem(GameDataManager.GetItemInfo(item));
        Run();
        return slot;
    }

    /// <summary>A touch on the item's bag slot.</summary>
    public static void Select(string item)
    {
        BagItem slot;
        Bag.GetItem(item, out slot);
        slot.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    /// <summary>Adds a component on a new object in the open mission, as its scene would hold it.</summary>
    public static T Add<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(MissionManager.Instance.m_MissionNow.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>A UI part of a scene object: a child with that component.</summary>
    public static T Part<T>(Component owner, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>A touch on a scene object (OnPointerClick).</summary>
    public static void Click(IPointerClickHandler target)
    {
        target.OnPointerClick(new PointerEventData(EventSystem.current));
        Run();
    }

    public static PointerEventData Drag(float dx, float dy)
    {
        return new PointerEventData(EventSystem.current) { delta = new Vector2(dx, dy) };
    }

    /// <summary>Runs the host as a player starts it, over that data folder (with no network unless given), with the typed lines; its output.</summary>
    public static string RunHost(string dataPath, string input, string language = null, string network = "NotReachable")
    {
        var info = new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        info.Environment["GAME_DATA_PATH"] = dataPath;
        info.Environment["GAME_INTERNET_REACHABILITY"] = network;
        if (language != null) info.Environment["GAME_SYSTEM_LANGUAGE"] = language;
        using (var process = System.Diagnostics.Process.Start(info))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    sealed class LogWriter : TextWriter
    {
        public override Encoding Encoding { get { return Encoding.UTF8; } }
        public override void Write(char value) { lock (s_Log) s_Log.Append(value); }
        public override void Write(string value) { lock (s_Log) s_Log.Append(value); }
        public override void WriteLine(string value) { lock (s_Log) s_Log.Append(value).Append('\n'); }
    }
}
