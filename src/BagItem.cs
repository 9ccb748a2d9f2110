using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A slot of the bag: shows the icon of its item, and a touch selects it through the bag.
/// The slot takes the item's name while it holds one.
/// </summary>
public class BagItem : MonoBehaviour, IPointerClickHandler
{
    public ItemInfo m_Info { get; private set; }
    public Image m_Icon;
    public RectTransform m_IconTrans;

    private Window_Bag m_Bag;
    private static readonly Vector3 SelectScale = new Vector3(1.1f, 1.1f, 1);

    public void Init(Window_Bag Bag)
    {
        m_Bag = Bag;
        Clear();
    }

    /// <summary>
    /// The icon stays hidden: the bag shows it when the flying icon lands.
    /// </summary>
    public void Refresh(ItemInfo Info)
    {
        m_Info = Info;
        gameObject.name = Info.m_ItemName;
        m_Icon.sprite = Info.m_Sprite;
        m_Icon.enabled = false;
        gameObject.SetActive(true);
    }

    public void Clear()
    {
        m_Info = null;
        gameObject.name = "BagItem";
        m_Icon.sprite = null;
        m_Icon.enabled = false;
        UnSelect();
    }

    public void Select()
    {
        transform.localScale = SelectScale;
    }

    public void UnSelect()
    {
        transform.localScale = Vector3.one;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_Info != null)
            m_Bag.SelectItem(this);
    }
}
