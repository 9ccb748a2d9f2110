/*
 * Abstract base for clickable operations: shared inspector fields plus m_Value, which reads saved
 * mission data keyed by m_OperationName and defaults to 0.
 */
using UI.Dates;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class OperationBase : MonoBehaviour
{
	public int m_Value
	{
		set
		{
			// Each assignment is saved immediately as a string, so operations sharing a name share
			// one value.
			GameDataManager.SaveMissionData(m_OperationName, value.ToString());
		}
		get
		{
			return GameDataManager.GetMissionData(m_OperationName, 0);
		}
	}

	public string m_OperationName;
	public string m_NeedItemName;
	public string m_FloatingTextId;
	public bool m_ItemDestroy;

	public abstract void Init();
}

[System.Serializable]
public class ChapterOperationDatas
{
	public OperationBase[] m_ChapterOperationDatas;
}
