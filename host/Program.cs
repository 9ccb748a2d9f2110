// The start: does Unity's part and no more. It creates the scene's one object, a GameObject "GameManager" with
// GameManager, runs frames at a fixed step, and reads typed commands from standard input, one a line:
//   <object name> <method> [argument]   calls the method on that active object, as a wired button or UnitySendMessage does
//   click <object name>                 a touch on that object (OnPointerClick, its Button), else on the OnGUI button of that label
//   tap                                 a touch on nothing
//   key <KeyCode>                       presses and releases the key (key Escape: the back key)
//   pause, resume                       the app leaves the screen and comes back (OnApplicationPause)
//   wait <seconds>                      runs frames
// A line that cannot be read prints why and the usage.
// After each command it runs one second of frames and prints the screen as text (a plain renderer stand-in):
// the active windows, missions, panels and pops, and the visible texts. At the end of input it exits.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const float Step = 1f / 30;
    const string Usage = "commands: <object> <method> [argument] | click <object or OnGUI button> | tap | key <KeyCode> | pause | resume | wait <seconds>";

    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Run(1, Step);
        PrintScreen();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (parts[0] == "wait" && parts.Length > 1)
                    Engine.Run(float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) ? seconds
                        : throw new FormatException("wait takes a number of seconds, not \"" + parts[1] + "\""), Step);
                else if (parts[0] == "click" && parts.Length > 1)
                {
                    if (!Engine.Click(line.Substring(6).Trim())) Console.WriteLine("no active object " + line.Substring(6).Trim());
                }
                else if (line == "tap") Engine.Tap();
                else if (parts[0] == "key" && parts.Length == 2) Engine.ReleaseKey(Enum.Parse<KeyCode>(parts[1]));
                else if (line == "pause" || line == "resume") Engine.ApplicationPause(line == "pause");
                else if (parts.Length > 1)
                {
                    if (!Engine.SendMessage(parts[0], parts[1], parts.Length > 2 ? parts[2] : null))
                        Console.WriteLine("no active object " + parts[0] + " with " + parts[1]);
                }
                else Console.WriteLine(Usage);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(Usage);
            }
            Engine.Run(1, Step);
            PrintScreen();
        }
    }

    /// <summary>The screen as text: each shown window, mission, panel and pop, with the texts visible in it.</summary>
    static void PrintScreen()
    {
        var sb = new StringBuilder("---- screen ----\n");
        foreach (GameObject root in Engine.Roots) Print(root.transform, sb, 0);
        Console.Write(sb.ToString());
    }

    static void Print(Transform t, StringBuilder sb, int depth)
    {
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy) return;
        if (go.GetComponent<WindowBase>() != null || go.GetComponent<MissionBase>() != null || go.GetComponent<PanelBase>() != null || go.GetComponent<PopBase>() != null)
        {
            sb.Append(' ', depth * 2).Append('[').Append(go.name).Append("]\n");
            depth++;
        }
        Text text = go.GetComponent<Text>();
        if (text != null && text.enabled && text.color.a > 0 && !string.IsNullOrEmpty(text.text))
            sb.Append(' ', depth * 2).Append(go.name).Append(": ").Append(text.text.Replace("\n", " ")).Append('\n');
        foreach (Transform child in t) Print(child, sb, depth);
    }
}
