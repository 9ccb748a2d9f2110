/*
 * Routes game notifications through EVVANOR.EventCenter, keyed by each NotificationName's text,
 * with a lazily created shared instance as the entry point. Observers register a callback under a
 * name and an owner, RemoveObserver drops registrations by owner, and DoNotificationCenter hands
 * an optional argument to the callbacks registered under that name.
 */
using UnityEngine;
using System;
namespace Norvario.SDK
{
    public enum NotificationName 
    {
        RefreshGlod,
        RefreshLanguage,
    }
    

    public struct NotCenterStruct
    {
        public object regTaget;
        public Action<object> action;
    }

    /// <summary>
    /// 通知中心: the notification hub of the game; listeners are kept by EVVANOR.EventCenter under
    /// the notification's name, with their owner for RemoveObserver.
    /// </summary>
    public class NotificationCenter
    {
        private static NotificationCenter m_Instance;
        public static NotificationCenter Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new NotificationCenter();
                return m_Instance;
            }
        }

        public void addObserver(Action<object> action, object regTaget, NotificationName name)
        {
            // The name is passed as its enum member text, so keys are member names such as
            // RefreshGlod.
            EVVANOR.EventCenter.AddEvent(regTaget, name.ToString(), action);
        }

        public void RemoveObserver(object regTaget)
        {
            EVVANOR.EventCenter.RemoveEvent(regTaget);
        }

        public void DoNotificationCenter(NotificationName name, object args = null)
        {
            EVVANOR.EventCenter.SendEvent(name.ToString(), args);
        }
    }
}
