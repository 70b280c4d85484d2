// Stand-in for the SimpleAndroidNotifications NotificationManager: nothing reaches the device.
// Sent notifications are kept in Scheduled (a new one replaces a pending one with the same id) and
// cancelled ids in Cancelled; each call is logged.
using System.Collections.Generic;
using UnityEngine;

namespace SimpleAndroidNotifications
{
    public class NotificationManager
    {
        public static readonly NotificationManager Instance = new NotificationManager();

        public readonly List<NotificationParams> Scheduled = new List<NotificationParams>();
        public readonly List<int> Cancelled = new List<int>();

        public void Send(NotificationParams notification)
        {
            Scheduled.RemoveAll(n => n.Id == notification.Id);
            Scheduled.Add(notification);
            Debug.Log(string.Format("Notification {0} scheduled in {1}: {2} - {3}", notification.Id, notification.Delay, notification.Title, notification.Message));
        }

        public void Cancel(int id)
        {
            Scheduled.RemoveAll(n => n.Id == id);
            Cancelled.Add(id);
            Debug.Log(string.Format("Notification {0} cancelled", id));
        }
    }
}
