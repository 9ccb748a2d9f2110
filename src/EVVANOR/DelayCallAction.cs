/*
 * Runs actions after a delay on one persistent MonoBehaviour, which the static constructor creates
 * on first use of the type and keeps across scene loads. Named coroutines are tracked, so starting
 * one under an existing name stops the earlier one first. Timed actions from DelayStart or
 * DelayAction are not tracked and cannot be cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EVVANOR
{
    public class DelayCallAction : MonoBehaviour 
    {
        /// <summary>
        /// Maps each name to its running coroutine. An entry stays after its coroutine finishes and
        /// is dropped only by RemoveCoroutine or replaced by AddCoroutine.
        /// </summary>
        private Dictionary<string, Coroutine> m_Coroutines = new Dictionary<string, Coroutine>();

        //  线程安全的单例模式
        /// <summary>
        /// Global access point.
        /// </summary>
        public static DelayCallAction Instance { get; private set; }

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static DelayCallAction()
        {
            try
            {
                //  静态构造函数中需要一个普通的对象和组件
                //  过早的访问Instance会导致在awake没有初始化之前使用
                GameObject go = new GameObject("[DelayCallAction]");
                // If creating the object throws a UnityException, Instance stays null and only a
                // warning is logged.
                Instance = go.AddComponent<DelayCallAction>();
                DontDestroyOnLoad(go);
            }
            catch (UnityEngine.UnityException ex)
            {
                Debug.LogWarning("It looks like you have the DelayCallAction on a GameObject in your scene. Please remove the script from your scene.");
            }
        }

        /// <summary>
        /// Has no body; calling it still runs the static constructor first, which creates the
        /// singleton.
        /// </summary>
        public static void Create()
        {
        }

        public void AddCoroutine(string name, IEnumerator action)
        {
            // Stops any coroutine already registered under this name; without this, Dictionary.Add
            // would throw on the duplicate key.
            RemoveCoroutine(name);
            Coroutine coroutine = StartCoroutine(action);
            m_Coroutines.Add(name, coroutine);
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

        public void DelayStart(float Time, System.Action Action)
        {
            StartCoroutine(DelayFloat(Time , Action));
        }
 
        IEnumerator Delay(int Frame, System.Action Action)
        {
            yield return Frame;
            Action.Invoke();
        }
        IEnumerator DelayFloat(float Time, System.Action Action)
        {
            // WaitForSeconds counts scaled game time, so a Time.timeScale of 0 holds the action
            // back.
            yield return new WaitForSeconds(Time);
            Action.Invoke();
        }
        public void DelayAction(float Time,System.Action Action)
        {
            DelayStart(Time, Action);
        }
    }
}
