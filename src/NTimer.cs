/*
 * Runs a countdown that survives restarts by keeping its end time in PlayerPrefs, stored as a
 * DateTime binary string under mainObjectTimmer's name. Start calls CheckTimerAndStop, which
 * resumes an unexpired saved end or clears the timer; StartTimer and StartTimerSeconds begin a new
 * countdown. While time remains, the button is disabled and timerText shows the time left. Update
 * counts f_timeLeft down each frame, and StopTimer re-enables the button and runs any callback
 * once. The pause and focus handlers subtract the wall-clock time spent away.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;

public class NTimer : MonoBehaviour
{
    public Text timerText;
    public Button button;
    public GameObject mainObjectTimmer;
    DateTime timeNow;
    DateTime nextStopTime;
    TimeSpan diffHour;
    DateTime oldDateNextHour;
    /// <summary>
    /// Seconds remaining, lowered by frame time in Update and by wall-clock gaps in the pause and
    /// focus handlers.
    /// </summary>
    double f_timeLeft;
    Action callBack;
    // Use this for initialization
    void Start()
    {
        CheckTimerAndStop();
    }
    public bool CheckTimerAndStop(Action callBack = null)
    {
        this.callBack = callBack;
        // A missing key decodes "0" to tick 0, which is always in the past, so a first run takes
        // the stop branch and returns true.
        oldDateNextHour = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(mainObjectTimmer.name, "0")));
        print(oldDateNextHour);
        nextStopTime = oldDateNextHour;

        // ขังเวลาไว้ เกินเวลาค่อยปล่อย
        if (oldDateNextHour.Ticks - DateTime.Now.Ticks > 0)
        {
            // Returns false while a saved end is still ahead; the callback passed in is kept only
            // in this case, because the stop branch clears it.
            StartOldTimer();
            return false;
        }
        else
        {
            StopTimerNoCallBack();
            return true;
        }
    }
    public void StartOldTimer()
    {
        if (button != null)
            button.interactable = false;
        timerText.gameObject.SetActive(true);
        timeNow = DateTime.Now;
        diffHour = oldDateNextHour - timeNow;
        f_timeLeft = diffHour.TotalSeconds;
    }
    // Update is called once per frame
    void Update()
    {
        TimeLeft();
    }
    void TimeLeft()
    {
        // Once f_timeLeft is at or below zero, StopTimer runs on every frame, but the callback is
        // cleared after its first run.
        if (f_timeLeft <= 0)
        {
            StopTimer();
        }
        else
        {
            f_timeLeft -= Time.deltaTime;
            timerText.text = NTime.FloatToTime((float)f_timeLeft, "#00:00");
        }
    }

    void OnApplicationPause(bool isGamePause)
    {
        if (isGamePause)
        {
            timeNow = DateTime.Now;
        }
        else
        {
            // Update doesn't run while paused, so the wall-clock gap is removed here. Both handlers
            // move the mark on, so when pause and focus both fire the gap is removed once.
            f_timeLeft -= (DateTime.Now - timeNow).TotalSeconds;
            timeNow = DateTime.Now;
        }
    }
    void OnApplicationFocus(bool isGamePause)
    {
        // Here the flag is true when focus returns, so the branches run opposite to the pause
        // handler: losing focus sets the mark and regaining it removes the gap.
        if (!isGamePause)
        {
            timeNow = DateTime.Now;
        }
        else
        {
            f_timeLeft -= (DateTime.Now - timeNow).TotalSeconds;
            timeNow = DateTime.Now;
        }
    }

    void OnApplicationQuit()
    {

        if(nextStopTime.ToBinary() != 0) {
            PlayerPrefs.SetString(mainObjectTimmer.name, nextStopTime.ToBinary().ToString());
        }
    }

    /// <summary>
    /// Leaves callBack as it was; for example, StartTimer(10) sets f_timeLeft to 600 seconds.
    /// </summary>
    public void StartTimer(int min)
    {

    
        if (button != null)
            button.interactable = false;

        timerText.gameObject.SetActive(true);
        timeNow = DateTime.Now;
        nextStopTime = timeNow.AddMinutes(min);

        PlayerPrefs.SetString(mainObjectTimmer.name, nextStopTime.ToBinary().ToString());
        print(mainObjectTimmer.name);
        print("Save time " + nextStopTime);
        diffHour = nextStopTime - timeNow;
        f_timeLeft = diffHour.TotalSeconds;

    }
    public void StartTimerSeconds(int seconds, Action callback = null)
    {
        callBack = callback;
        if (button != null)
            button.interactable = false;

        timerText.gameObject.SetActive(true);
        timeNow = DateTime.Now;
        nextStopTime = timeNow.AddSeconds(seconds);

        PlayerPrefs.SetString(mainObjectTimmer.name, nextStopTime.ToBinary().ToString());
        print(mainObjectTimmer.name);
        print("Save time " + nextStopTime);
        diffHour = nextStopTime - timeNow;
        f_timeLeft = diffHour.TotalSeconds;

    }
    public void Start10MinTimmer()
    {
        StartTimer(10);
    }
    public void StopTimer()
    {
        if (button != null)
            button.interactable = true;
        timerText.gameObject.SetActive(false);
        if (callBack != null)
        {
            // Taken before the call, so it runs once and a callback that restarts the timer keeps
            // its own.
            Action stopped = callBack;
            callBack = null;
            stopped();
        }
    }
    public void StopTimerNoCallBack()
    {
        // Zeroing the time makes the next Update call StopTimer, which then finds no callback to
        // run.
        f_timeLeft = 0;
        callBack = null;

        if (button != null)
            button.interactable = true;
        timerText.gameObject.SetActive(false);
    }

    void ScheduleNotificationForiOSWithMessage(string text, DateTime fireDate)
    {
    }
}
