/*
 * Opens the shared debug panel and, through Init, adds two labelled buttons to it.
 */
using EVVANOR;
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : NorvarioDebugPanel
{
    public static void ShowDebugPanel()
    {
        ShowNorvarioDebugPanel().SetInitAction(Init);
    }

    protected static void Init()
    {
        
        AddBtn("内购调试", () => 
        {
        
        });
        AddBtn("添加金币", () => 
        {

        });
    }
}
