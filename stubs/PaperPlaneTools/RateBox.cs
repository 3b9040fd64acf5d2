// Stands for the PaperPlaneTools rate-box plug-in: the rate prompt, its alert and one alert
// adapter for this machine, which prints the alert and takes a press by the button's title.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBox
    {
        static RateBox instance;
        public static RateBox Instance { get { return instance ?? (instance = new RateBox()); } }

        /// <summary>The store page's app, set by RateBoxPrefabScript.</summary>
        public string appId = "";

        public bool isThai { get { return Application.systemLanguage == SystemLanguage.Thai; } }

        /// <summary>Shows the prompt on every 10th call until the player picked Rate or Never.</summary>
        public void Show()
        {
            // Unlike the plug-in, whose Show checks the conditions it was set up with, this stub
            // keeps one fixed rule and has no settings.
            int calls = PlayerPrefs.GetInt("RateBoxCalls") + 1;
            PlayerPrefs.SetInt("RateBoxCalls", calls);
            if (calls % 10 == 0 && !PlayerPrefsX.GetBool("RateBoxDone", false))
            {
                ForceShow();
            }
        }

        public void ForceShow()
        {
            Action never = () => PlayerPrefsX.SetBool("RateBoxDone", true);
            var alert = new Alert("Rate this game", "Enjoying the puzzles? Rate us in the store.");
            alert.Buttons.Add(new AlertButton("Rate", () => { never(); Application.OpenURL("market://details?id=" + appId); }));
            alert.Buttons.Add(new AlertButton("Later", null));
            alert.Buttons.Add(new AlertButton("Never", never));
            alert.AndroidOptions = new AlertAndroidOptions();
            alert.Show();
        }
    }

    public class RateBoxPrefabScript : MonoBehaviour
    {
        public string playMarketAppBundleId;

        void Start()
        {
            RateBox.Instance.appId = playMarketAppBundleId;
        }
    }

    public class Alert
    {
        public static IAlertPlatformAdapter adapter = new ConsoleAlertAdapter();

        public string Title;
        public string Message;
        public List<AlertButton> Buttons = new List<AlertButton>();
        public AlertAndroidOptions AndroidOptions;

        public Alert(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public void Show() { adapter.Show(this); }
    }

    public class ConsoleAlertAdapter : IAlertPlatformAdapter
    {
        Alert shown;
        Action onDismiss;

        public void SetOnDismiss(Action action) { onDismiss = action; }

        public void Show(Alert alert)
        {
            shown = alert;
            Debug.Log("[alert] " + alert.Title + ": " + alert.Message + " [" + string.Join("] [", alert.Buttons.ConvertAll(b => b.Title)) + "]");
        }

        public void Dismiss()
        {
            shown = null;
            onDismiss?.Invoke();
        }

        /// <summary>value is the title of the button pressed.</summary>
        public void HandleEvent(string name, string value)
        {
            AlertButton button = shown?.Buttons.Find(b => b.Title == value);
            if (button == null)
            {
                Debug.Log("nothing to tap: " + value);
                return;
            }
            Debug.Log("[alert] " + value + " pressed");
            Dismiss();
            button.Handler?.Invoke();
        }
    }
}
