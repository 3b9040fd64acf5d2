// Stands for the Simple Android Notifications plug-in and the LocalNotification helper: the
// device's notifications can't be had here, so each one scheduled logs one line.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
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
        public string LargeIcon;
    }

    public static class NotificationManager
    {
        public static void SendCustom(NotificationParams notificationParams)
        {
            Debug.Log("[notification] in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
        }
    }
}

public static class LocalNotification
{
    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Debug.Log("[local notification] in " + TimeSpan.FromMilliseconds(delayMs) + ": " + title + " - " + message);
    }
}
