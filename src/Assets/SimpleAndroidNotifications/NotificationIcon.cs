/*
 * Names the notification icons: bell, clock, event, heart, message and star.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star
    }
}
