// Stand-in for the OneSignal push service (not rebuilt): Init keeps the notification handler and
// writes that push is set up; no notification ever arrives.
using System.Collections.Generic;
using UnityEngine;

namespace OneSignalPush
{
    public static class OneSignal
    {
        public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

        static NotificationReceived handler;

        public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationHandler)
        {
            handler = notificationHandler;
            Host.Write("push: set up for " + appId + (handler != null ? " with a handler" : ""));
        }
    }
}
