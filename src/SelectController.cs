using UnityEngine;
using UnityEngine.UI;

public class SelectController : MonoBehaviour {

	public Text levelText;
	/// <summary>
	/// Read once on Start. It shows 0 when nothing is saved.
	/// </summary>
	void Start () {
		levelText.text = PlayerPrefs.GetInt ("maxIndex", 0).ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
