// Stand-in for Voxel Busters Native Plugins' local notifications: scheduling keeps the notification
// in a list, prints it and returns its id.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    [Flags]
    public enum NotificationType
    {
        BADGE = 1,
        SOUND = 2,
        ALERT = 4
    }

    public enum eNotificationRepeatInterval
    {
        NONE,
        DAY
    }

    /// <summary>A local or remote notification.</summary>
    public class CrossPlatformNotification
    {
        /// <summary>iOS-only fields.</summary>
        public class iOSSpecificProperties
        {
            public bool HasAction { get; set; }
            public string AlertAction { get; set; }
        }

        /// <summary>Android-only fields.</summary>
        public class AndroidSpecificProperties
        {
            public string ContentTitle { get; set; }
            public string TickerText { get; set; }
            public string LargeIcon { get; set; }
        }

        public string AlertBody { get; set; }
        public DateTime FireDate { get; set; }
        public eNotificationRepeatInterval RepeatInterval { get; set; }
        public string SoundName { get; set; }
        public IDictionary UserInfo { get; set; }
        public iOSSpecificProperties iOSProperties { get; set; }
        public AndroidSpecificProperties AndroidProperties { get; set; }
    }

    /// <summary>The phone's notification service.</summary>
    public class NotificationService
    {
        public delegate void ReceivedNotificationResponse(CrossPlatformNotification _notification);
        public delegate void RegisterForRemoteNotificationCompletion(string _deviceToken, string _error);

        public static event RegisterForRemoteNotificationCompletion DidFinishRegisterForRemoteNotificationEvent;
        public static event ReceivedNotificationResponse DidLaunchWithLocalNotificationEvent;
        public static event ReceivedNotificationResponse DidLaunchWithRemoteNotificationEvent;
        public static event ReceivedNotificationResponse DidReceiveLocalNotificationEvent;
        public static event ReceivedNotificationResponse DidReceiveRemoteNotificationEvent;

        int lastId;

        internal static void ClearEvents()
        {
            DidFinishRegisterForRemoteNotificationEvent = null;
            DidLaunchWithLocalNotificationEvent = null;
            DidLaunchWithRemoteNotificationEvent = null;
            DidReceiveLocalNotificationEvent = null;
            DidReceiveRemoteNotificationEvent = null;
        }

        /// <summary>Scheduled local notifications by id, in scheduling order.</summary>
        public List<KeyValuePair<string, CrossPlatformNotification>> Scheduled { get; } = new List<KeyValuePair<string, CrossPlatformNotification>>();

        /// <summary>
        /// Empty in this stub; the plugin's version registers these types with the platform.
        /// </summary>
        public void RegisterNotificationTypes(NotificationType _notificationTypes)
        {
        }

        public string ScheduleLocalNotification(CrossPlatformNotification _notification)
        {
            string id = (++lastId).ToString();
            Debug.Log("Notification scheduled: " + _notification.AlertBody + " | at " + _notification.FireDate.ToString("yyyy-MM-dd HH:mm") + ", repeats " + _notification.RepeatInterval);
            Scheduled.Add(new KeyValuePair<string, CrossPlatformNotification>(id, _notification));
            return id;
        }

        public void CancelAllLocalNotification()
        {
            Scheduled.Clear();
        }

        /// <summary>Clears delivered notifications from the tray; the stand-in delivers none.</summary>
        public void ClearNotifications()
        {
        }
    }
}
