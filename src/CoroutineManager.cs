/*
 * Runs coroutines on one shared component. A coroutine either runs under a name, so a later call
 * can stop or replace it, or runs as a one-shot delayed action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 协程管理器
/// </summary>
public class CoroutineManager : MonoBehaviour
{
    private Dictionary<string, Coroutine> m_Coroutines = new Dictionary<string, Coroutine>();
    private static CoroutineManager m_Instance;
    public static CoroutineManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<CoroutineManager>();
            }
            return m_Instance;
        }
    }
    /// <summary>
    /// Any coroutine already under this name is stopped first, so Add never meets a duplicate key
    /// and at most one coroutine runs per name.
    /// </summary>
    public void AddCoroutine(string name, IEnumerator action)
    {
        RemoveCoroutine(name);
        m_Coroutines.Add(name, StartCoroutine(action));
    }

    public void RemoveCoroutine(string name)
    {
        Coroutine coroutine;
        if (m_Coroutines.TryGetValue(name, out coroutine))
        {
            StopCoroutine(coroutine);
            m_Coroutines.Remove(name);
        }
    }
    //延迟指定帧数执行方法
    public void DelayStart(int Frame, System.Action Action)
    {
        // Delays are not stored by name and cannot be stopped here. The overload is picked by
        // argument type: DelayStart(2, f) waits two frames, while DelayStart(2f, f) waits two
        // seconds.
        StartCoroutine(Delay(Frame, Action));
    }
    //延迟指定时间执行方法
    public void DelayStart(float Time, System.Action Action)
    {
        StartCoroutine(Delay(Time, Action));
    }
    /// <summary>
    /// 延迟指定帧数执行方法
    /// </summary>
    private IEnumerator Delay(int Frame, System.Action Action)
    {
        // Each yield waits one frame, so the action runs Frame frames later.
        for (; Frame > 0; Frame--) yield return null;
        Action();
    }
    /// <summary>
    /// 延迟指定时间执行方法
    /// </summary>
    private IEnumerator Delay(float Time, System.Action Action)
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the action back.
        yield return new WaitForSeconds(Time);
        Action();
    }
}
