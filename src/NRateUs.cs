using UnityEngine;
using PaperPlaneTools;

public class NRateUs : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    public void RateUs()
    {
        // Shows the rate prompt whatever the plugin's own display conditions are.
        PaperPlaneTools.RateBox.Instance.ForceShow();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
