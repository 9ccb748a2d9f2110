/*
 * Holds two public arrays: tip consumption amounts and tip name IDs.
 */
using DG.Tweening;
using Norvario.SDK;
using UnityEngine;
using UnityEngine.UI;
public class TipConsume
{
    /// <summary>
    /// 提示消费
    /// </summary>
    public int[] m_TipConsumes;
    public string[] m_TipNamesID;
}
