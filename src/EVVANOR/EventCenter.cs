/*
 * Keeps a static map from event name to listener entries, so code can publish and subscribe by
 * string or by EventCenterName. Each entry pairs a registering object with an Action<object>.
 * AddEvent appends, SetEvent replaces the whole list, and RemoveEvent strips one object's entries
 * from every event. The enum overloads use the member's ToString name, so the string and enum
 * forms share listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace EVVANOR
{
    /// <summary>
    /// 简单的事件中心
    /// </summary>
    public class EventCenter
    {
        #region 模块A
        /// <summary>
        /// Keys are event names. A key is never removed, so its list may be empty after
        /// RemoveEvent.
        /// </summary>
        private static Dictionary<string, List<EventStruct>> notifyDic = new Dictionary<string, List<EventStruct>>();
        /// <summary>
        /// 添加事件监听  
        /// </summary>
        /// <param name="Name">添加事件名称</param>
        /// <param name="action">对应的委托</param>
        public static void AddEvent(object regTaget, string Name, System.Action<object> action)
        {

            string type = Name;
            EventStruct es;
            es.regTaget = regTaget;
            es.action = action;
            // Duplicates are not checked, so adding the same target and action twice makes
            // SendEvent call it twice.
            if (notifyDic.ContainsKey(type))
            {
                notifyDic[type].Add(es);
            }
            else
            {
                List<EventStruct> lis = new List<EventStruct>();
                lis.Add(es);
                notifyDic.Add(type, lis);
            }

        }
        public static void AddEvent(object regTaget, EventCenterName Name, System.Action<object> action)
        {
            AddEvent(regTaget, Name.ToString(), action);

        }

        /// <summary>
        /// 设置事件监听，只保留一个委托
        /// </summary>
        /// <param name="Name">添加事件名称</param>
        /// <param name="action">对应的委托</param>
        public static void SetEvent(object regTaget, string Name, System.Action<object> action)
        {

            string type = Name;
            EventStruct es;
            es.regTaget = regTaget;
            es.action = action;

            if (notifyDic.ContainsKey(type))
            {
                // Clears every listener of this name, including ones registered by other targets,
                // before adding the new one.
                notifyDic[type].Clear();
                notifyDic[type].Add(es);

            }
            else
            {
                List<EventStruct> lis = new List<EventStruct>();
                lis.Add(es);
                notifyDic.Add(type, lis);
            }

        }
        public static void SetEvent(object regTaget, EventCenterName Name, System.Action<object> action)
        {
            SetEvent(regTaget, Name.ToString(), action);

        }


        /// <summary>
        /// 除去监听事件
        /// </summary>
        public static void RemoveEvent(object regTaget)
        {

            foreach (KeyValuePair<string, List<EventStruct>> kv in notifyDic)
            {
                List<EventStruct> temp = kv.Value;
                for (int i = temp.Count - 1; i >= 0; i--)
                {
                    // With object operands, == compares reference identity. Iterating backwards
                    // keeps RemoveAt from skipping the element that slides into index i.
                    if (temp[i].regTaget == regTaget)
                    {
                        temp.RemoveAt(i);
                    }
                }
            }



        }

        public static void SendEvent(string Name, object args = null)
        {
            string type = Name;
            // An unknown name is ignored, and no listener runs.
            if (notifyDic.ContainsKey(type))
            {
                // The listeners are called from a copy of the list, so one may add or remove
                // listeners of the same event while it is being sent.
                new List<EventStruct>(notifyDic[type]).ForEach(delegate (EventStruct listener)
                {
                    listener.action(args);
                });
            }
        }

        /// <summary>
        /// 发送事件
        /// </summary>
        /// <param name="Name">对应的事件名称</param>
        public static void SendEvent(EventCenterName Name,object args = null)
        {

            SendEvent(Name.ToString(), args);

        }
        #endregion
    }



}
