using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace EVVANOR
{
    /// <summary>
    /// Runs work on a worker thread and hands callbacks back to the main thread, where Update runs
    /// them. It is created by the first use, which must be on the main thread.
    /// </summary>
    public class Loom : MonoBehaviour
    {
        private static Loom m_Instance;
        private static readonly List<Action> m_Actions = new List<Action>();

        static Loom()
        {
            try
            {
                GameObject go = new GameObject("[Loom]");
                m_Instance = go.AddComponent<Loom>();
                DontDestroyOnLoad(go);
            }
            catch (UnityException ex)
            {
                Debug.LogWarning("Loom must first be used on the main thread. " + ex.Message);
            }
        }

        /// <summary>
        /// 在主线程执行
        /// </summary>
        public static void QueueOnMainThread(Action<object> action, object param = null)
        {
            lock (m_Actions)
            {
                m_Actions.Add(() => action(param));
            }
        }

        /// <summary>
        /// 在子线程执行
        /// </summary>
        public static void RunAsync(Action action)
        {
            ThreadPool.QueueUserWorkItem(state => action());
        }

        void Update()
        {
            Action[] actions;
            lock (m_Actions)
            {
                actions = m_Actions.ToArray();
                m_Actions.Clear();
            }
            for (int i = 0; i < actions.Length; i++)
            {
                actions[i]();
            }
        }
    }
}
