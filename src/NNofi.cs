/*
 * Schedules a local Android notification at most once per nextMin interval. Start reads the stored
 * next time from PlayerPrefs. Once that time has passed, it schedules a notification nextMin
 * minutes ahead and stores the new time.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;


public class NNofi : MonoBehaviour
{
    public string title = "ทายเนื้อคู่";
    public string msg = "มาดูดวงกันสิ อาจจะเจอเนื้อคู่วันนี้ก็ได้นะ";

    public int nextMin = 60 * 24;
    void Start()
    {
        // With no saved value, the default "0" decodes to tick 0, so the first launch always
        // schedules.
        if (DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("Nnofi", "0"))).Ticks < DateTime.Now.Ticks)
        {
            print("Set Nofi");
            ScheduleCustom(title, msg, nextMin);
            PlayerPrefs.SetString("Nnofi", DateTime.Now.AddMinutes(nextMin).ToBinary().ToString());
        }
    }

    public static void ScheduleCustom(string title, string msg, int nextMin)
    {
        // Each call gets a random Id from 0 to int.MaxValue - 1.
        NotificationParams notificationParams = new NotificationParams
        {
            Id = UnityEngine.Random.Range(0, int.MaxValue),
            Delay = TimeSpan.FromMinutes(nextMin),
            Title = title,
            Message = msg,
            Ticker = "Ticker",
            Sound = false,
            Vibrate = false,
            Light = true,
            SmallIcon = NotificationIcon.Heart,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon",

        };
        NotificationManager.SendCustom(notificationParams);
    }

    void ScheduleNotificationForiOSWithMessage(string text, DateTime fireDate)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
}
