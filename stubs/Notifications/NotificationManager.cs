// Stands in for Simple Android Notifications (Assets.SimpleAndroidNotifications): instead of the device's alarm
// service, the scheduled notifications are kept in a list (Scheduled) that the start can print.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell }

    public class NotificationParams
    {
        public int Id;
        public DateTime FireTime;
        public string Title;
        public string Message;
    }

    public static class NotificationManager
    {
        static int lastId;

        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            var n = new NotificationParams { Id = ++lastId, FireTime = DateTime.Now + delay, Title = title, Message = message };
            Scheduled.Add(n);
            return n.Id;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
        }
    }
}
