/*
 * Runs the seesaw balance puzzle, in which four plates of weight 1, 3, 5 and 7 go on side 0 or
 * side 1. m_SetedPlates holds the plate indices on each side. Init rebuilds it from the saved
 * SetM2Plate entries, and Btn_SetPlate and Btn_GetPlate update the list, the save and the tilt
 * together. Each of them sums side 0 minus side 1 and tilts the seesaw and pointer 2° per unit. A
 * placement that balances the sides awards the key and disables every trigger and plate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// M2 跷跷板
/// </summary>
public class Pop2Seesaw : PopBase
{
    public Image[] m_TriggerImages;
    /// <summary>
    /// Indexed by plate number, while m_HorizontalTrans is indexed by side (0 or 1).
    /// </summary>
    public Image[] m_PlateImages;
    public RectTransform m_SeesawTrans; //跷跷板的
    public RectTransform m_PointerTrans; //指针 
    public RectTransform[] m_HorizontalTrans;

    /// <summary>
    /// Filled in Init from m_PlateImages, so Init must run before either button.
    /// </summary>
    private RectTransform[] m_PlateTrans = new RectTransform[4];
    /// <summary>
    /// Weight of plate i. The weights are distinct and odd, so the sides balance only with plates 0
    /// and 3 on one side and 1 and 2 on the other (1+7 = 3+5 = 8).
    /// </summary>
    private int[] m_Weight = new int[] { 1, 3, 5, 7 };
    private List<int>[] m_SetedPlates = new List<int>[] { new List<int>(), new List<int>() };
    private Window_Bag m_Bag;

    public override void Init(params string[] paramters)
    {
        for (int i = 0; i < 4; i++)
        {
            // The default of -1 is read when nothing is saved and means the plate is not on the
            // seesaw.
            int side = GameDataManager.GetMissionData("SetM2Plate" + i, -1);
            m_PlateTrans[i] = m_PlateImages[i].rectTransform;
            if (side != -1)
            {
                m_SetedPlates[side].Add(i);
                m_PlateTrans[i].SetParent(m_HorizontalTrans[side]);
                m_PlateImages[i].Visiable(true);
            }
        }

        int leftPlatesWeight = 0;
        int rightPlatesWeight = 0;
        for (int i = 0; i < m_SetedPlates[0].Count; i++)
        {
            leftPlatesWeight += m_Weight[m_SetedPlates[0][i]];
        }
        for (int i = 0; i < m_SetedPlates[1].Count; i++)
        {
            rightPlatesWeight += m_Weight[m_SetedPlates[1][i]];
        }
        int res = leftPlatesWeight - rightPlatesWeight;
        // Rotate adds to the current angle, so this assumes the prefab starts level. Load uses 2
        // degrees per unit of difference, as placing and removing do.
        m_SeesawTrans.Rotate(new Vector3(0, 0, res * 2));
        m_PointerTrans.Rotate(new Vector3(0, 0, res * 2));

        // After the puzzle is solved, plates and triggers stay unclickable on re-entry.
        if (GameDataManager.GetOpreationData("OpenM2Seesaw"))
        {
            for (int i = 0; i < m_TriggerImages.Length; i++)
            {
                m_TriggerImages[i].raycastTarget = false;
            }
            for (int i = 0; i < m_PlateImages.Length; i++)
            {
                m_PlateImages[i].raycastTarget = false;
            }
        }

        // Cached for the buttons, which read its selection and return plates to it.
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
    }

    /// <summary>
    /// 放对应的板子
    /// </summary>
    public void Btn_SetPlate(int index)
    {
        // Only items named M2Plate followed by a digit are accepted; any other selection is
        // ignored.
        if (m_Bag.m_SelectedItem != null && m_Bag.m_SelectedItem.m_Info.m_ItemName.StartsWith("M2Plate"))
        {
            // The digit after the seven-letter prefix is the plate index, so M2Plate2 gives 2.
            int plate = int.Parse(m_Bag.m_SelectedItem.m_Info.m_ItemName.Substring(7, 1));
            GameDataManager.SaveMissionData("SetM2Plate" + plate, index.ToString());
            m_SetedPlates[index].Add(plate);
            m_PlateTrans[plate].SetParent(m_HorizontalTrans[index]);
            // Clearing local rotation makes the plate sit flat on its tilted holder.
            m_PlateTrans[plate].localRotation = Quaternion.identity;
            m_PlateImages[plate].Show(true);
            m_Bag.UseItem(true);

            int leftPlatesWeight = 0;
            int rightPlatesWeight = 0;
            for (int j = 0; j < m_SetedPlates[0].Count; j++)
            {
                leftPlatesWeight += m_Weight[m_SetedPlates[0][j]];
            }
            for (int j = 0; j < m_SetedPlates[1].Count; j++)
            {
                rightPlatesWeight += m_Weight[m_SetedPlates[1][j]];
            }
            int res = leftPlatesWeight - rightPlatesWeight;
            // DORotate aims at an absolute angle, so the result does not depend on the previous
            // tilt. For example, side 0 holding {0,3} = 8 against side 1 holding {1} = 3 gives res
            // 5 and a 10° tilt.
            m_SeesawTrans.DORotate(new Vector3(0, 0, res * 2), 0.25f);
            m_PointerTrans.DORotate(new Vector3(0, 0, res * 2), 0.25f);
            // res can be 0 here only in the single 8-against-8 arrangement, and the puzzle then
            // locks.
            if (res == 0)
            {
                WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).GetItem(GameDataManager.GetItemInfo("M2Key"), true, true);
                GameDataManager.SaveOperationData("OpenM2Seesaw");

                for (int j = 0; j < m_TriggerImages.Length; j++)
                {
                    m_TriggerImages[j].raycastTarget = false;
                }
                for (int j = 0; j < m_PlateImages.Length; j++)
                {
                    m_PlateImages[j].raycastTarget = false;
                }
            }
        }
    }

    /// <summary>
    /// 取回对应的板子
    /// </summary>
    public void Btn_GetPlate(int index)
    {
        m_PlateImages[index].Hide(false);
        // Reparenting to the popup root takes the plate off its side so it no longer tilts.
        m_PlateTrans[index].SetParent(transform);
        ItemInfo info = GameDataManager.GetItemInfo("M2Plate" + index);
        m_Bag.GetItem(info, true, true);

        // The side is read from the save before the save is overwritten.
        int side = GameDataManager.GetMissionData("SetM2Plate" + index,-1);
        m_SetedPlates[side].Remove(index);
        // -1 reads back as not placed.
        GameDataManager.SaveMissionData("SetM2Plate" + index, "-1");

        int leftPlatesWeight = 0;
        int rightPlatesWeight = 0;
        for (int j = 0; j < m_SetedPlates[0].Count; j++)
        {
            leftPlatesWeight += m_Weight[m_SetedPlates[0][j]];
        }
        for (int j = 0; j < m_SetedPlates[1].Count; j++)
        {
            rightPlatesWeight += m_Weight[m_SetedPlates[1][j]];
        }
        int res = leftPlatesWeight - rightPlatesWeight;
        m_SeesawTrans.DORotate(new Vector3(0, 0, res * 2), 0.25f);
        m_PointerTrans.DORotate(new Vector3(0, 0, res * 2), 0.25f);
    }
}
