using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens, finds and closes windows. Each window is made once from its prefab (prefabs bundle, named
/// after its WindowName), put under UIRoot's window layer, initialised, and then only opened and
/// closed; windows of a higher Depth stay above the others.
/// </summary>
public class WindowManager
{
    private static WindowManager m_Instance;
    public static WindowManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new WindowManager();
            return m_Instance;
        }
    }

    private Dictionary<WindowName, WindowBase> m_Windows = new Dictionary<WindowName, WindowBase>();

    /// <summary>
    /// Makes no window yet: windows read texts in their Init, and the language loads later.
    /// </summary>
    public void Init()
    {
        m_Windows.Clear();
    }

    public T OpenWindow<T>(WindowName Name) where T : WindowBase
    {
        WindowBase window;
        if (!m_Windows.TryGetValue(Name, out window) || window == null)
        {
            GameObject go = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString()));
            go.name = Name.ToString();
            go.transform.SetParent(UIRoot.Instance.m_WindowRoot, false);
            window = go.GetComponent<WindowBase>();
            m_Windows[Name] = window;
            window.Init(Name);
        }
        window.Open();
        SortDepth();
        return window as T;
    }

    /// <summary>
    /// The window if it was ever opened, else null; it never makes one.
    /// </summary>
    public T GetWindow<T>(WindowName Name) where T : WindowBase
    {
        WindowBase window;
        if (m_Windows.TryGetValue(Name, out window) && window != null)
            return window as T;
        return null;
    }

    public void CloseWindow(WindowName Name)
    {
        WindowBase window = GetWindow<WindowBase>(Name);
        if (window != null)
            window.Close();
    }

    /// <summary>
    /// Keeps the sibling order by depth; windows of the same depth keep their order.
    /// </summary>
    private void SortDepth()
    {
        List<WindowBase> windows = new List<WindowBase>();
        foreach (WindowBase window in m_Windows.Values)
        {
            if (window != null)
                windows.Add(window);
        }
        windows.Sort((a, b) => a.m_Depth != b.m_Depth ? ((int)a.m_Depth).CompareTo((int)b.m_Depth) : a.transform.GetSiblingIndex().CompareTo(b.transform.GetSiblingIndex()));
        for (int i = 0; i < windows.Count; i++)
            windows[i].transform.SetAsLastSibling();
    }
}
