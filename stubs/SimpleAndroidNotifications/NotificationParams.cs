// Stand-in for SimpleAndroidNotifications' NotificationParams: what a local notification shows and
// when (Delay from the moment it is sent).
using System;
using UnityEngine;

namespace SimpleAndroidNotifications
{
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound;
        public bool Vibrate;
        public bool Light;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
    }
}
