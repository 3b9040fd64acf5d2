using UnityEngine;
using PaperPlaneTools;
using UnityEngine.UI;

public class NLocalText : MonoBehaviour
{
    public string thai;
    public string eng;
	// Use this for initialization
	void Start () {
	    // The language is chosen once in Start, so later changes to isThai aren't shown.
	    if(RateBox.Instance.isThai)
        {

            GetComponent<Text>().text = thai;
        }
        else
        {
            GetComponent<Text>().text = eng;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
