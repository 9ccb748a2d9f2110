// Stand-in for the local-notification plugin (EVVANOR.GetData.LocalNotification): holds the click handler the
// game assigns; no notification is ever shown here, so nothing calls it.
using System;

namespace EVVANOR.GetData
{
    public static class LocalNotification
    {
        /// <summary>Called with the notification's id when the player taps a notification.</summary>
        public static Action<int> OnNotificationClick;
    }
}
