/*
 * Runs deferred work on one persistent GameObject that the static constructor creates, so callers
 * never place this component in a scene. Named coroutines are kept in a dictionary, and starting
 * one under a name that is already in use stops the earlier run first. The DelayStart overloads
 * run an action after a number of frames or seconds and do not track it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class DelayCallAction : MonoBehaviour
{
    Dictionary<string, Coroutine> m_Coroutines = new Dictionary<string, Coroutine>();
    
    public static DelayCallAction Instance { get; private set; }

    /// <summary>
    /// If creating the object throws UnityException, Instance stays null and the only effect is a
    /// logged warning.
    /// </summary>
    static DelayCallAction()
    {
        try
        {
            GameObject go = new GameObject("DelayCallAction");
            Instance = go.AddComponent<DelayCallAction>();
            DontDestroyOnLoad(go);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the DelayCallAction on a GameObject in your scene. Please remove the script from your scene.");
        }

    }

    public void AddCoroutine(string name, IEnumerator action)
    {
        // Stopping any earlier entry first keeps each name unique, so Dictionary.Add cannot throw
        // on a duplicate key.
        RemoveCoroutine(name);

        m_Coroutines.Add(name, StartCoroutine(action));
    }

    public void RemoveCoroutine(string name)
    {
        Coroutine existingCo;
        if (m_Coroutines.TryGetValue(name, out existingCo))
        {
            StopCoroutine(existingCo);// stop this coroutine
            m_Coroutines.Remove(name);// remove this routine from tracking
        }

    }


    public void DelayStart(int Frame, Action Action)
    {
        StartCoroutine(Delay(Frame, Action));
    }

    public void DelayStart(float Time, Action Action)
    {
        StartCoroutine(Delay(Time, Action));
    }
    IEnumerator Delay( int Frame, Action Action)
    {
        // A frame count of zero or less skips the loop, so the action runs inside the
        // StartCoroutine call in the same frame.
        for (int i = 0; i < Frame; i++)
        {
            yield return null;
        }
        Action();
    }

    IEnumerator Delay(float Time, Action Action)
    {
        yield return new WaitForSeconds(Time);
        Action();
    }
    public void DelayAction(float Time, Action Action)
    {
        DelayStart( Time, Action);
    }
 
}
