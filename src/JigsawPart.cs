/*
 * Drives one draggable jigsaw piece whose progress is stored under a key made of the controller's
 * and the piece's object names. Init restores a saved position and completion flag. Each drop
 * saves the position, tests this piece against its target, then lets the controller test the whole
 * puzzle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


public class JigsawPart : DragBase
{
    public bool m_Complete { get; private set; }

    public Image m_Trigger;

    public LockJigsawBase m_Controller;
    public Vector2 m_RegionPos;
    /// <summary>
    /// Tolerance per axis, so the accepted area is a square of side 2 × m_MistakeValue centred on
    /// m_RegionPos.
    /// </summary>
    public float m_MistakeValue = 10;

    private string m_KeyName;

    public override void Init()
    {
        base.Init();
        m_Trigger = GetComponent<Image>();
        m_KeyName = m_Controller.gameObject.name + gameObject.name;
      
        if(GameDataManager.GetOpreationData(m_KeyName + "Complete"))
        {
            m_Trigger.Visiable(false);
            m_Complete = true;
            float x = GameDataManager.GetMissionData(m_KeyName + "PosX", m_trans.anchoredPosition.x);
            float y = GameDataManager.GetMissionData(m_KeyName + "PosY", m_trans.anchoredPosition.y);
            m_trans.anchoredPosition = new Vector2(x,y);
        }
        else
        {
            // With m_NeedSetAll, a piece whose "Set" flag is not stored yet returns here and keeps
            // its trigger as it is.
            if(m_Controller.m_NeedSetAll == true && GameDataManager.GetOpreationData("Set" + m_KeyName) == false)
            {
                return;
            }
            m_Trigger.Visiable(true);
            float x = GameDataManager.GetMissionData(m_KeyName + "PosX", m_trans.anchoredPosition.x);
            float y = GameDataManager.GetMissionData(m_KeyName + "PosY", m_trans.anchoredPosition.y);
            m_trans.anchoredPosition = new Vector2(x,y);
        }

    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        // Moves the piece to the end of its siblings on each drag frame so it draws above the
        // other pieces.
        m_trans.SetAsLastSibling();
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        GameDataManager.SaveMissionData(m_KeyName + "PosX" ,m_trans.anchoredPosition.x.ToString());
        GameDataManager.SaveMissionData(m_KeyName + "PosY" ,m_trans.anchoredPosition.y.ToString());
        ChargeCorrect();
        m_Controller.ChargeCorrect();
    }

    public bool ChargeCorrect()
    {
        // Example: target (100, 50), tolerance 10, drop at (108, 43): both gaps are within 10, so
        // the piece is saved as complete, stops taking hits and snaps to the target in 0.1 s.
        if (Mathf.Abs(m_trans.anchoredPosition.x - m_RegionPos.x) <= m_MistakeValue)
        {
            if (Mathf.Abs(m_trans.anchoredPosition.y - m_RegionPos.y) <= m_MistakeValue)
            {
                GameDataManager.SaveOperationData(m_KeyName + "Complete");
                m_Trigger.raycastTarget = false;
                m_Trigger.rectTransform.DOAnchorPos(m_RegionPos, 0.1f); 
                m_Complete = true;
                return true;
            }
        }
        return false;
    }
}
