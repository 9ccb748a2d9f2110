/*
 * Passes the world-space rectangle of this RectTransform to the material as _MinX, _MinY, _MaxX
 * and _MaxY, and refreshes it whenever the rect's size changes.
 */
using UnityEngine;

public class ParticleMask : MonoBehaviour
{
    public Material m_Material;

    public void Init()
    {
        Vector3[] corners = new Vector3[4];
        (transform as RectTransform).GetWorldCorners(corners);
        // Corner 0 is the bottom-left corner and corner 2 the top-right one.
        float minX = corners[0].x;
        float minY = corners[0].y;
        float maxX = corners[2].x;
        float maxY = corners[2].y;
        m_Material.SetFloat("_MinX",minX);
        m_Material.SetFloat("_MinY",minY);
        m_Material.SetFloat("_MaxX",maxX);
        m_Material.SetFloat("_MaxY",maxY);
    }


    void OnRectTransformDimensionsChange()
    {
        Init();
    }
}
