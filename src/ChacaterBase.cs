/*
 * Adds each frame's deltaTime to m_timer for subclasses to read.
 */
using UnityEngine;

public class ChacaterBase : MonoBehaviour
{
    public ChacaterName m_ChacaterName;
    protected float m_timer = 0;

    protected virtual void Update()
    {
        m_timer += Time.deltaTime;
    }
}
