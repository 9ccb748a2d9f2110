/*
 * Declares an event-name enum and a struct pairing a registering owner with its callback.
 */
using System;
using UnityEngine;
namespace EVVANOR
{
    public enum EventCenterName
    {
        PlayVideoName,
        RewardClose,
    }

    public struct EventStruct
    {
        public object regTaget;
        public Action<object> action;
    }
}
