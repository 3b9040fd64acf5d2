/*
 * Logs a Fabric Answers content view and a Unity Analytics custom event named by name each time
 * the attached Button is clicked, both tagged with positionName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonAnalytic : MonoBehaviour
{
    public string name;
    public string positionName;

    public void SendEvent()
    {
        print("SendEvent");
        // The level is read from PlayerPrefs on every click, defaulting to 0 when
        // currentQuestionIndex was never saved.
        Fabric.Answers.Answers.LogContentView(name, name, positionName, new Dictionary<string, object>() {
            { "Level", PlayerPrefs.GetInt("currentQuestionIndex",0) }
                });
        UnityEngine.Analytics.Analytics.CustomEvent(name, new Dictionary<string, object> {

          {
              "Position",positionName
          },
          { "Level", PlayerPrefs.GetInt("currentQuestionIndex",0) }
        });
    }

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => SendEvent());
    }

}
