/*
 * Manages the inventory list and the large preview used to combine or split items. Item slots are
 * pooled BagItem rows under a vertical layout: GetItem fills an empty slot, RemoveItem empties
 * one, and Sort pushes empty slots to the bottom, while m_ItemCount sets how far the content
 * scrolls. SelectItem decides per item type whether to open the preview, a mission pop-up or
 * nothing, and remembers a Combi item in m_LastItemSelect so a later partner click can be combined
 * through Btn_BigIconClick. Btn_BigIconClick looks up a CSInfo recipe, removes the inputs and adds
 * the outputs. Slot changes are mirrored into GameDataManager save data unless a caller passes
 * false.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_Bag : WindowBase
{
    /// <summary>
    /// Item currently highlighted, or null when nothing is selected. UseItem and Btn_BigIconClick
    /// read it without a null check, so they must only be called while an item is selected.
    /// </summary>
    public BagItem m_SelectedItem { get; private set; }

    /// <summary>
    /// Recipes matched when two Combi items meet, with Part1 and Part2 accepted in either order.
    /// </summary>
    public CSInfo[] m_CombiInfos;
    /// <summary>
    /// Recipes for Split items, matched on Part1 only.
    /// </summary>
    public CSInfo[] m_SplitInfos;

    public Image m_CSBg;
    public Image m_CSIcon;
    public ScrollRect m_ScroolRect;
    public RectTransform m_VerticalTrans;
    public GameObject m_BagItemPrefab;

    /// <summary>
    /// Pool of flying icon images, refilled by FloatingImage when each flight ends.
    /// </summary>
    private Stack<Image> m_FloatingImageStack = new Stack<Image>();
    private List<BagItem> m_ItemList = new List<BagItem>();

    /// <summary>
    /// First item of a pending combination, the Combi item whose preview is open. OpenBig resets
    /// it, so callers set it after calling OpenBig.
    /// </summary>
    private BagItem m_LastItemSelect;

    /// <summary>
    /// Number of rows that fit in the scroll view; content only scrolls once the item count exceeds
    /// it.
    /// </summary>
    private const int VisibleItemCount = 6;

    /// <summary>
    /// Number of filled slots, which can be lower than m_ItemList.Count because emptied slots are
    /// kept for reuse.
    /// </summary>
    private int m_ItemCount;
    /// <summary>
    /// Height of one row including layout spacing, in whole units; multiplied by the overflow row
    /// count to get the scroll offset.
    /// </summary>
    private int m_ItemSpacing;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // Row pitch is the prefab height plus the VerticalLayoutGroup spacing, truncated; e.g. 120
        // high with 10.5 spacing gives 130.
        m_ItemSpacing =
            (int)
                ((m_BagItemPrefab.transform as RectTransform).sizeDelta.y +
            m_VerticalTrans.GetComponent<VerticalLayoutGroup>().spacing);

        // Pre-creates the visible rows so the list shows empty placeholder slots before any item
        // exists.
        for (int i = 0; i < VisibleItemCount; i++)
            AddItem();

        ResetBagInfo();
    }

    public void ResetBagInfo()
    {
        // Empties every slot, then refills from saved bag data without the flying animation and
        // with SaveData false, so loaded items are not recorded a second time.
        Clear();
        for (int i = 0; i < GameDataManager.m_BagData.Count; i++)
        {
            ItemInfo info = GameDataManager.GetItemInfo(GameDataManager.m_BagData[i]);
            GetItem(info, false, false);
        }
    }

    public void SelectItem(BagItem Item)
    {
        ItemInfo info = Item.m_Info;
        // With nothing selected, Combi and Split items open the preview only if they have a large
        // sprite, and then become the pending combination item. Tip opens the preview, BagPop
        // opens its mission pop-up, and any other type is just highlighted.
        if (m_SelectedItem == null)
        {
            if (info.m_ItemType == ItemType.Combi || info.m_ItemType == ItemType.Split)
            {
                if (info.m_BigSprite != null)
                {
                    OpenBig(info);
                    m_LastItemSelect = Item;
                }
            }
            else if (info.m_ItemType == ItemType.Tip)
            {
                OpenBig(info);
            }
            else if (info.m_ItemType == ItemType.BagPop)
            {
                OpenBagPop(Item.m_Info);
            }
        }
        else
        {
            m_SelectedItem.UnSelect();

            // Clicking the selected item again toggles it off: the preview or pop-up it opened is
            // closed and the method returns with no selection.
            if (m_SelectedItem == Item)
            {
                if (m_CSIcon.enabled)
                {
                    CloseBig();
                }
                else
                {
                    if (m_SelectedItem.m_Info.m_ItemType == ItemType.BagPop)
                    {
                        MissionManager.Instance.ClosePop();
                    }
                }
                m_SelectedItem = null;
                return;
            }

            // A Tip or Split item replaces the preview; OpenBig also drops any pending combination
            // item.
            if (info.m_ItemType == ItemType.Tip)
            {
                OpenBig(info);
            }
            else if (info.m_ItemType == ItemType.Split)
            {
                OpenBig(info);
            }
            else if (info.m_ItemType == ItemType.Combi)
            {
                // A Combi item that forms a recipe with the pending item leaves the first item's
                // preview open, so clicking the preview combines the two. Any other Combi item
                // with a large sprite becomes the new pending item.
                if (info.m_BigSprite != null && (m_LastItemSelect == null || !ContaionCombiInfo(m_LastItemSelect.m_Info, info)))
                {
                    OpenBig(info);
                    m_LastItemSelect = Item;
                }
            }
            else if (info.m_ItemType == ItemType.BagPop)
            {
                OpenBagPop(info);
            }
            else
            {
                // Types with no preview or pop-up hide the preview. CloseBig clears the selection,
                // which is set again just below.
                if (m_CSIcon.enabled)
                {
                    CloseBig();
                }
            }
        }

        m_SelectedItem = Item;
        m_SelectedItem.Select();
    }

    public BagItem GetItem(ItemInfo Info, bool Floating = true, bool SaveData = true)
    {
        // Records the pickup in save data; ResetBagInfo passes false because its items come from
        // that data.
        if (SaveData)
        {
            GameDataManager.SaveGetBagData(Info.m_ItemName);
        }

        m_ItemCount++;

        // Slot choice goes to an empty visible slot first, then to an empty hidden one left by
        // RemoveItem, and only then to a new instance.
        BagItem t_Item = m_ItemList.Find(a => a.m_Info == null && a.gameObject.activeInHierarchy);
        if (t_Item == null)
        {
            t_Item = m_ItemList.Find(a => a.m_Info == null);
        }
        if (t_Item == null)
        {
            t_Item = AddItem();
        }
        t_Item.Refresh(Info);

        // Sort moves empty slots below the new item so filled items stay at the top.
        Sort();
        // Scrolls so the newest rows are in view. The offset is m_ItemSpacing times the rows
        // beyond six, e.g. 8 items at 130 spacing gives 260. Movement is Clamped during the 0.1 s
        // tween and returns to Elastic when it ends, and DOKill first stops any earlier scroll
        // tween.
        if (m_ItemCount > VisibleItemCount)
        {
            m_ScroolRect.movementType = ScrollRect.MovementType.Clamped;
            int t_DoValue = m_ItemSpacing * (m_ItemCount - VisibleItemCount);
            m_VerticalTrans.DOKill();
            m_VerticalTrans.DOAnchorPosY(t_DoValue, 0.1f).OnComplete(() =>
            {
                m_ScroolRect.movementType = ScrollRect.MovementType.Elastic;
            });
        }

        if (Floating)
        {
            SoundManager.Instance.PlayEffect(SoundName.pickup);
            // The slot icon stays hidden until the flying image lands; FloatingImage enables it
            // then.
            CoroutineManager.Instance.DelayStart(1, () => FloatingImage(t_Item));
        }
        else
        {
            t_Item.m_Icon.enabled = true;
        }
        return t_Item;
    }

    public void UseItem(bool Destroy = true)
    {
        // With Destroy false the item stays in the bag and is only deselected.
        m_SelectedItem.UnSelect();
        if (Destroy)
        {
            RemoveItem(m_SelectedItem);
            Sort();
        }
        m_SelectedItem = null;
    }

    public bool IsSelect(string name)
    {
        if (m_SelectedItem != null && m_SelectedItem.m_Info.m_ItemName.Equals(name))
        {
            return true;
        }
        return false;
    }

    public bool GetItem(string name, out BagItem item)
    {
        // Empty slots have null m_Info and are skipped; when names repeat, the first slot with the
        // name wins.
        item = m_ItemList.Find(a => a.m_Info != null && a.m_Info.m_ItemName.Equals(name));
        if (item != null)
        {
            return true;
        }

        return false;
    }

    public bool HasItem(string name)
    {
        BagItem t_Item = m_ItemList.Find(a => a.m_Info != null && a.m_Info.m_ItemName.Equals(name));
        if (t_Item != null)
        {
            return true;
        }

        return false;
    }

    public void DeleteItem(string name)
    {
        BagItem t_Item;
        if (GetItem(name, out t_Item))
        {
            // Clears the selection first so it cannot point at the slot about to be emptied.
            if (m_SelectedItem == t_Item)
            {
                t_Item.UnSelect();
                m_SelectedItem = null;
            }
            RemoveItem(t_Item);
            Sort();
        }
    }

    /// <summary>
    /// Only changes sibling order: each empty slot, in list order, is moved to the end of the
    /// layout, so filled slots keep their relative order above them. m_ItemList itself is not
    /// reordered.
    /// </summary>
    public void Sort()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (m_ItemList[i].m_Info == null)
            {
                m_ItemList[i].transform.SetAsLastSibling();
            }
        }
    }

    public void Clear()
    {
        // CloseBig also deselects the current item and drops the pending combination item.
        CloseBig();
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        // Empties filled slots but keeps every slot object for reuse; save data is not touched.
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (m_ItemList[i].m_Info != null)
            {
                m_ItemList[i].Clear();
            }
        }
        m_ItemCount = 0;
    }

    private BagItem AddItem()
    {
        Transform trans = Instantiate(m_BagItemPrefab).transform;
        // worldPositionStays false keeps the prefab's local layout values under the layout group.
        trans.SetParent(m_VerticalTrans, false);
        BagItem Item = trans.GetComponent<BagItem>();
        Item.Init(this);
        m_ItemList.Add(Item);
        return Item;
    }

    /// <summary>
    /// Flies a copy of the item sprite from the pointer to the slot icon over 0.4 s, reusing pooled
    /// images. New images are parented to this window and ignore raycasts, so they do not block
    /// clicks.
    /// </summary>
    private void FloatingImage(BagItem Item)
    {
        Image image;
        if (m_FloatingImageStack.Count > 0)
        {
            image = m_FloatingImageStack.Pop();
        }
        else
        {
            GameObject go = new GameObject("Floating", typeof(Image));
            image = go.GetComponent<Image>();
            image.raycastTarget = false;
            image.transform.SetParent(transform, false);
        }
        image.sprite = Item.m_Info.m_Sprite;
        image.enabled = true;
        RectTransform tran = image.rectTransform;
        image.rectTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tran.DOMove(Item.m_IconTrans.position, 0.4f).OnComplete(() =>
                {
                    Item.m_Icon.enabled = true;
                    image.enabled = false;
                    m_FloatingImageStack.Push(image);
                });
    }

    private void RemoveItem(BagItem Item)
    {
        // Records the use in save data before the slot's info is cleared.
        GameDataManager.SaveUseBagData(Item.m_Info.m_ItemName);
        m_ItemCount--;
        Item.Clear();
        // While six or more items remain, the emptied slot is hidden and the content scrolls to
        // the new offset, e.g. 7 items left at 130 spacing scrolls to 130. Below that, the empty
        // slot stays visible as a placeholder row.
        if (m_ItemCount >= VisibleItemCount)
        {
            Item.gameObject.SetActive(false);
            m_ScroolRect.movementType = ScrollRect.MovementType.Clamped;
            int t_DoValue = m_ItemSpacing * (m_ItemCount - VisibleItemCount);
            m_VerticalTrans.DOKill();
            m_VerticalTrans.DOAnchorPosY(t_DoValue, 0.1f).OnComplete(() =>
            {
                m_ScroolRect.movementType = ScrollRect.MovementType.Elastic;
            });
        }
    }

    private void OpenBagPop(ItemInfo info)
    {
        // Hides the preview without touching the selection, unlike CloseBig, because the BagPop
        // item stays selected while its pop-up is open.
        if (m_CSIcon.enabled)
        {
            m_CSIcon.sprite = null;
            m_CSIcon.enabled = m_CSBg.enabled = false;
        }

        MissionManager.Instance.OpenBagPop(info.m_ItemName);
    }

    public void CloseBagPop(string ItemName)
    {
        // Deselects only when the closed pop-up belongs to the selected item.
        if (m_SelectedItem != null && ItemName.Equals(m_SelectedItem.m_Info.m_ItemName))
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }
    }

    private void OpenBig(ItemInfo Info)
    {
        m_LastItemSelect = null;
        m_CSIcon.sprite = Info.m_BigSprite;
        // Sizes the preview to the sprite's native pixel size.
        m_CSIcon.SetNativeSize();
        m_CSIcon.enabled = m_CSBg.enabled = true;
    }

    private void CloseBig()
    {
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        m_SelectedItem = null;
        m_LastItemSelect = null;
        m_CSIcon.sprite = null;
        m_CSIcon.enabled = m_CSBg.enabled = false;
    }

    /// <summary>
    /// Order-independent check of whether the two items are Part1 and Part2 of any combination
    /// recipe.
    /// </summary>
    private bool ContaionCombiInfo(ItemInfo last, ItemInfo now)
    {
        for (int i = 0; i < m_CombiInfos.Length; i++)
        {
            if (m_CombiInfos[i].m_Part1Name.Equals(last.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(now.m_ItemName))
            {
                return true;
            }
            if (m_CombiInfos[i].m_Part1Name.Equals(now.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(last.m_ItemName))
            {
                return true;
            }
        }

        return false;
    }

    private bool GetCSInfo(out CSInfo CSInfo)
    {
        CSInfo = null;
        // The Combi lookup reads m_LastItemSelect, which Btn_BigIconClick fills beforehand. The
        // first recipe matching in either order is used, while a Split recipe matches on Part1
        // alone. With no match, a warning naming the item is logged and false is returned.
        if (m_SelectedItem.m_Info.m_ItemType == ItemType.Combi)
        {
            for (int i = 0; i < m_CombiInfos.Length; i++)
            {
                if (m_CombiInfos[i].m_Part1Name.Equals(m_LastItemSelect.m_Info.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(m_SelectedItem.m_Info.m_ItemName) ||
                    m_CombiInfos[i].m_Part2Name.Equals(m_LastItemSelect.m_Info.m_ItemName) && m_CombiInfos[i].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
                {
                    CSInfo = m_CombiInfos[i];
                    break;
                }
            }
        }
        else if (m_SelectedItem.m_Info.m_ItemType == ItemType.Split)
        {
            for (int i = 0; i < m_SplitInfos.Length; i++)
            {
                if (m_SplitInfos[i].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
                {
                    CSInfo = m_SplitInfos[i];
                    break;
                }
            }
        }

        if (CSInfo != null) return true;

        Debug.LogWarning("不存在组合／拆解道具：" + m_SelectedItem.m_Info.m_ItemName);
        return false;
    }

    public void Btn_BigIconClick()
    {
        // Tips are view-only, so clicking their preview does nothing.
        if (m_SelectedItem.m_Info.m_ItemType == ItemType.Tip)
        {
            return;
        }

        // Without a pending item, the selected item stands in for it. The Split lookup ignores it,
        // and a Combi lookup then needs a recipe naming this item as both parts.
        if (m_LastItemSelect == null)
        {
            m_LastItemSelect = m_SelectedItem;
        }
        CSInfo t_CSInfo;
        if (!GetCSInfo(out t_CSInfo))
        {
            return;
        }

        // An empty Part2 means a one-input recipe: the selected item is consumed and the destroy
        // flags are ignored.
        if (string.IsNullOrEmpty(t_CSInfo.m_Part2Name))
        {
            RemoveItem(m_SelectedItem);
        }
        else
        {
            BagItem item1;
            BagItem item2;
            // Maps the two items to Part1 and Part2 by name so m_Destroy1 and m_Destroy2 apply to
            // the right input.
            if (m_SelectedItem.m_Info.m_ItemName.Equals(t_CSInfo.m_Part1Name))
            {
                item1 = m_SelectedItem;
                item2 = m_LastItemSelect;
            }
            else
            {
                item1 = m_LastItemSelect;
                item2 = m_SelectedItem;
            }

            if (t_CSInfo.m_Destroy1)
            {
                RemoveItem(item1);
            }
            if (t_CSInfo.m_Destroy2)
            {
                RemoveItem(item2);
            }
        }

        // Resolves every output name before adding any. The recipe must list at least one output,
        // since the first is read by index.
        ItemInfo[] t_ItemInfos = new ItemInfo[t_CSInfo.m_CombiName.Length];
        for (int i = 0; i < t_ItemInfos.Length; i++)
        {
            t_ItemInfos[i] = GameDataManager.GetItemInfo(t_CSInfo.m_CombiName[i]);
        }

        Sort();

        // Outputs are added with the flying animation and saved; only the first is recorded as an
        // operation and ends up selected.
        BagItem t_Item = GetItem(t_ItemInfos[0]);
        GameDataManager.SaveOperationData("Get" + t_ItemInfos[0].m_ItemName);
        for (int i = 1; i < t_ItemInfos.Length; i++)
        {
            GetItem(t_ItemInfos[i]);
        }

        // CloseBig deselects and clears state, so the new item is selected afterwards.
        CloseBig();
        m_LastItemSelect = null;
        m_SelectedItem = t_Item;
        t_Item.Select();
    }

    public void Btn_CloseBig()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        CloseBig();
    }
}

/// <summary>
/// Recipe edited in the inspector. Part1 and Part2 name the inputs, with Part2 empty for one-input
/// recipes; m_CombiName lists the outputs; and the destroy flags say whether each input is
/// consumed.
/// </summary>
[System.Serializable]
public class CSInfo
{
    public string m_Part1Name;
    public string m_Part2Name;
    public string[] m_CombiName;
    public bool m_Destroy1 = true;
    public bool m_Destroy2 = true;
}
