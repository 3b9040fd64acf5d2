/*
 * Collects a one-to-three star rating and review text, then posts them as a form. The star
 * handlers recolour the buttons and set star. StartSendQuestion runs a coroutine that sends the
 * form, shows the complete panel and logs the reply. End hides the panel.
 */
using UnityEngine;
using System.Collections;
using PaperPlaneTools;
using UnityEngine.UI;

public class NSendReviewData : MonoBehaviour {
    public InputField review; 
    public int star;
    public GameObject panel;
    public GameObject completePanel;
    public RateBoxPrefabScript ratebox;

    public Button oneBtn;
    public Button twoBtn;
    public Button threeBtn;
    public string url = "http://reviews.example/quiz/add_review/add_review.php";
	// Use this for initialization
	void Start () {
        completePanel.SetActive(false);
	}

    public void StartSendQuestion()
    {
        StartCoroutine(SendQuestion());
    }

    IEnumerator SendQuestion()
    {
        WWWForm form = new WWWForm();
        System.DateTime date_time = System.DateTime.Now;

        form.AddField("review", review.text);
        print(review.text);
        form.AddField("star", star.ToString());
        // The date is the device's local time in the current culture's default string format.
        form.AddField("date", date_time.ToString());
        form.AddField("ID", ratebox.playMarketAppBundleId);

        WWW www = new WWW(url, form);
        
        completePanel.SetActive(true);
        // Yielding the WWW suspends the coroutine until the request finishes, and the complete
        // panel is already visible by then.
        yield return www;
        Debug.Log(www.text);
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
    }

    public void End()
    {
        panel.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Buttons up to the chosen star turn white and the rest turn black; for example, twoStar
    /// whitens one and two and blackens three.
    /// </summary>
    public void oneStar()
    {
        SetBtnWhite(oneBtn);
        SetBtnBlack(twoBtn);
        SetBtnBlack(threeBtn);
        star = 1;
    }
    public void twoStar()
    {
        SetBtnWhite(oneBtn);
        SetBtnWhite(twoBtn);
        SetBtnBlack(threeBtn);
        star = 2;
    }
    public void threeStar()
    {
        SetBtnWhite(oneBtn);
        SetBtnWhite(twoBtn);
        SetBtnWhite(threeBtn);
        star = 3;
    }

    private void SetBtnWhite(Button btn)
    {
        // ColorBlock is a struct, so it is copied, edited and then assigned back to the button.
        ColorBlock colorBlock = btn.colors;
        colorBlock.normalColor = Color.white;
        btn.colors = colorBlock;
    }
    private void SetBtnBlack(Button btn)
    {
        ColorBlock colorBlock = btn.colors;
        colorBlock.normalColor = Color.black;
        btn.colors = colorBlock;
    }
}
