/*
 * Serializable item record with a name, a type and optional small and large sprites; the name-only
 * constructor leaves both sprites null.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfo
{
	public string	m_ItemName;
	public ItemType m_ItemType;
	public Sprite	m_Sprite;
	public Sprite	m_BigSprite;

	public ItemInfo(string name,ItemType type = ItemType.Normal)
	{
		m_ItemName = name;
		m_ItemType = type;
	}

	public ItemInfo(string name, Sprite sprite,ItemType type = ItemType.Normal,Sprite bigSprite = null)
	{
		m_ItemName = name;
		m_Sprite = sprite;
		m_ItemType = type;
		m_BigSprite = bigSprite;
	}
}
