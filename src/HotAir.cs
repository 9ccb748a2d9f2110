/*
 * Scrolls a distortion effect on an Image's material. On each enable, both scroll values restart
 * at 0 and tween to the set offsets over m_Time, looping linearly forever; disabling kills those
 * tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;  

public class HotAir : MonoBehaviour
{
    [Range(-1f, 1f)]
    public float m_XOffset;
    [Range(-1f, 1f)]
    public float m_YOffset;
    [Range(0f, float.MaxValue)]
    public float m_Time;
    [Range(-1f, 1f)]
    public float m_Power;

    private Material m_Material;

    void Awake()
    {      
        m_Material = GetComponent<Image>().material;
    }

    void OnEnable()
    {
        m_Material.SetFloat("_DistortionScrollY", 0);
        m_Material.SetFloat("_DistortionScrollX", 0);

        m_Material.SetFloat("_DistortionPower", m_Power);
        m_Material.DOFloat(m_YOffset,"_DistortionScrollY",m_Time).SetLoops(-1).SetEase(Ease.Linear);
        m_Material.DOFloat(m_XOffset,"_DistortionScrollX",m_Time).SetLoops(-1).SetEase(Ease.Linear);
    }

    void OnDisable()
    {
        m_Material.DOKill();      
    }


}
