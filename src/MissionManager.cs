using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the missions, and keeps the panels (rooms) and pops (close-ups) opened in the
/// mission now shown as two stacks: the top one closes first. Each mission is made once from its
/// prefab (prefabs bundle, named after its MissionName) unless it is destroyed on close.
/// </summary>
public class MissionManager
{
    private static MissionManager m_Instance;
    public static MissionManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new MissionManager();
            return m_Instance;
        }
    }

    public MissionBase m_MissionNow { get; private set; }

    private Dictionary<MissionName, MissionBase> m_Missions = new Dictionary<MissionName, MissionBase>();
    private Dictionary<string, BagPopBase> m_BagPops = new Dictionary<string, BagPopBase>();
    private Stack<PanelBase> m_PanelStack = new Stack<PanelBase>();
    private Stack<PopBase> m_PopStack = new Stack<PopBase>();

    public void Init()
    {
        ClearAll();
    }

    public void OpenMission(MissionName Name)
    {
        CloseMissionNow();
        MissionBase mission;
        if (!m_Missions.TryGetValue(Name, out mission) || mission == null)
        {
            GameObject go = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString()));
            go.name = Name.ToString();
            go.transform.SetParent(UIRoot.Instance.m_MissionRoot, false);
            mission = go.GetComponent<MissionBase>();
            m_Missions[Name] = mission;
            mission.Init(Name);
        }
        m_MissionNow = mission;
        mission.Open();
    }

    /// <summary>
    /// Closes the mission shown with its panels and pops; a mission marked m_CloseDestroy is
    /// destroyed and made anew next time.
    /// </summary>
    public void CloseMissionNow()
    {
        if (m_MissionNow == null)
            return;
        m_MissionNow.Close();
        if (m_MissionNow.m_CloseDestroy)
        {
            m_Missions.Remove(m_MissionNow.m_MissionName);
            Object.Destroy(m_MissionNow.gameObject);
        }
        m_MissionNow = null;
    }

    /// <summary>
    /// Throws every mission away, so each is made again from the saved data.
    /// </summary>
    public void ClearAll()
    {
        CloseMissionNow();
        foreach (MissionBase mission in m_Missions.Values)
        {
            if (mission != null)
                Object.Destroy(mission.gameObject);
        }
        m_Missions.Clear();
        m_BagPops.Clear();
        m_PanelStack.Clear();
        m_PopStack.Clear();
    }

    /// <summary>
    /// m_IsDrakOpenClose[0] opens the panel behind a fade to black.
    /// </summary>
    public void OpenPanel(PanelBase Panel)
    {
        m_PanelStack.Push(Panel);
        Dark(Panel.m_IsDrakOpenClose[0], Panel.Open);
    }

    /// <summary>
    /// Closes the top panel; m_IsDrakOpenClose[1] closes it behind a fade to black.
    /// </summary>
    public void ClosePanel()
    {
        if (m_PanelStack.Count == 0)
            return;
        PanelBase panel = m_PanelStack.Pop();
        Dark(panel.m_IsDrakOpenClose[1], panel.Close);
    }

    /// <summary>
    /// Runs Action behind a fade to black when IsDark, else at once.
    /// </summary>
    private void Dark(bool IsDark, System.Action Action)
    {
        if (!IsDark)
        {
            Action();
            return;
        }
        UIRoot.Instance.ShowBlack(false, () =>
        {
            Action();
            UIRoot.Instance.HideBlack(false, null);
        });
    }

    public void CloseAllPanel()
    {
        while (m_PanelStack.Count > 0)
            m_PanelStack.Pop().Close();
    }

    /// <summary>
    /// A pop whose m_ShowFg is off is opened (its visit saved) but not shown.
    /// </summary>
    public void OpenPop(PopBase Pop)
    {
        m_PopStack.Push(Pop);
        Pop.Open();
        if (!Pop.m_ShowFg)
            Pop.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the top pop; a bag pop marked m_IsDelete is destroyed instead of kept hidden.
    /// </summary>
    public void ClosePop()
    {
        if (m_PopStack.Count == 0)
            return;
        PopBase pop = m_PopStack.Pop();
        pop.Close();
        BagPopBase bagPop = pop as BagPopBase;
        if (bagPop != null && bagPop.m_IsDelete)
        {
            foreach (KeyValuePair<string, BagPopBase> pair in m_BagPops)
            {
                if (pair.Value == bagPop)
                {
                    m_BagPops.Remove(pair.Key);
                    break;
                }
            }
            Object.Destroy(bagPop.gameObject);
        }
    }

    public void CloseAllPop()
    {
        while (m_PopStack.Count > 0)
            ClosePop();
    }

    /// <summary>
    /// Opens the pop of a bag item (its prefab is named after the item) in the mission shown.
    /// </summary>
    public void OpenBagPop(string ItemName)
    {
        BagPopBase pop;
        if (!m_BagPops.TryGetValue(ItemName, out pop) || pop == null)
        {
            GameObject go = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, ItemName));
            go.name = ItemName;
            go.transform.SetParent(m_MissionNow.transform, false);
            pop = go.GetComponent<BagPopBase>();
            m_BagPops[ItemName] = pop;
            pop.Init(ItemName);
        }
        OpenPop(pop);
    }
}
