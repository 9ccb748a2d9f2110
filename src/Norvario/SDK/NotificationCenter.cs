using UnityEngine;
using System;
namespace Norvario.SDK
{
    public enum NotificationName 
    {
        RefreshGlod,
        RefreshLanguage,
    }
    

    /// <summary>
    /// Same shape as EventStruct but for the notification hub; regTaget identifies the registrant.
    /// </summary>
    public struct NotCenterStruct
    {
        public object regTaget;
        public Action<object> action;
    }
 }
