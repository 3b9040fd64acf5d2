/*
 * Runs the puzzle scene: each line of the text asset is one puzzle, split on commas into an answer
 * word, a sprite resource name and hex colors. NextQuestion loads the saved index, resets the UI
 * and builds color buttons and question slots; AnswerCorrect fills slots and images until
 * CheckEndQuestion is true, and then EndQuestion advances and saves the index. Wrong answers spend
 * hearts, which two timers refill, while Skip and Hint spend saved counters. Heart, SkipCount and
 * HintCount update their text on every set, and all four counter properties save to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PELVODEX;
using System;
using Fabric;
using Fabric.Answers;
using PaperPlaneTools;

public class GameController : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run; a later instance
	/// replaces it.
	/// </summary>
	public static GameController Instance;


	public TextAsset file;
	/// <summary>
	/// Filled by ReadFile; GetAnswerList splits the current entry, where field 0 is the answer,
	/// field 1 the sprite name and fields 2 onward the colors.
	/// </summary>
	private List<string> answerList = new List<string>();
	public List<Image> imageAnswerList;
	public ColorQuestionGroup colorQuestionGroup;
	public Text answerText;
	public Text nextQuestion;
	public Text levelText;
	public Text heartText;
    public Text countSkipText;
	public Text countHintText;
    public Text endtext;
    public Text heartMaxText;
	public List<Sprite> answerSpriteList = new List<Sprite> ();
	private int currentQuestionIndex;

	public ColorGroup colorGroup;


	public GameObject mainTimmer;
	public NTimer refillFreeHeart;
	public NTimer refillHeart;
    public NTimer freeHeart;
    public List<Button> buttonHint;

	/// <summary>
	/// Counts down once per ShowHeartTimmer call; when it reaches zero the promotion popup opens
	/// and the count goes back to 3.
	/// </summary>
	public int countForPromotion = 3;
    public NPopup promotionPopup;
    public NPopup iapfull;
	/// <summary>
	/// New puzzles, past maxIndex, to solve before SetEndText grants one skip and one hint.
	/// </summary>
	private int hintTarget = 7;
	/// <summary>
	/// Base seconds for the out-of-life timer; ShowHeartTimmer adds the puzzle index and caps the
	/// sum at timeForRefill.
	/// </summary>
	private int timeForFreeRefill = 5;
	/// <summary>
	/// Seconds per regeneration step while Heart is below maxHeart.
	/// </summary>
	private int timeForRefill = 300;
    /// <summary>
    /// Also the heart count used when none is saved.
    /// </summary>
    private int maxHeart = 5;

	private int heart;
    private int skip;
    private int hint;
    private int countNextHint;

	void Start ()
	{
		Instance = this;

		// Assigning through the properties also updates the counters' text and writes each value
		// back.
		Heart = PlayerPrefs.GetInt ("heart", maxHeart);
		HintCount = PlayerPrefs.GetInt ("HintCount", 2);
		SkipCount = PlayerPrefs.GetInt ("SkipCount", 2);
        CountNextHint = PlayerPrefs.GetInt("CountNextHint",hintTarget);

        // ReadFile must come first: NextQuestion takes the saved index modulo answerList.Count,
        // which throws DivideByZeroException on an empty list.
        ReadFile ();
		NextQuestion ();

		// The seed is stored only once, guarded by isSetSeed; the cast keeps the low 32 bits of
		// the tick count, so it can be negative.
		if (!PlayerPrefsX.GetBool ("isSetSeed", false)) {
			PlayerPrefsX.SetBool ("isSetSeed", true);
			PlayerPrefs.SetInt ("seed", (int)System.DateTime.Now.Ticks);
		}
        NAdManager.Instance.ShowAdmobBanner();
        heartText.text = Heart.ToString();
        LocalNotification.SendNotification(1, 3600000, "Color Icon Quiz", "Incredible Brain Teasers !!", new Color32(0xff, 0x44, 0x44, 255),
            true, true, true,
            "app_icon");
	}


	void Update ()
	{
	}

	/// <summary>
	/// Does nothing once ads are removed; otherwise NDice.Roll(25) decides whether the promotion
	/// popup or the full purchase popup opens.
	/// </summary>
	public void ShowIAP(){
        if (IAPController.Singleton.isRemoveAds) {
            return;
        }
        if (NDice.Roll (25)) {
			promotionPopup.Show ();
		} else {
            iapfull.Show();
		}
	}


	/// <summary>
	/// Regeneration runs only below maxHeart; when CheckTimerAndStop returns true, a new
	/// timeForRefill countdown starts with AddHeartFromRefill as its callback.
	/// </summary>
	void CheckRefillHeart ()
	{
		
		if (Heart < maxHeart) {
			if (refillHeart.CheckTimerAndStop (AddHeartFromRefill)) {
				refillHeart.StartTimerSeconds (timeForRefill, AddHeartFromRefill);
			}
		}
	}

	void AddHeartFromRefill ()
	{
		// Runs before Heart++, so the check still sees the old count: with 4 of 5 hearts the timer
		// may restart even though this refill reaches 5.
		CheckRefillHeart ();
		HideHeartTimmer ();
		refillFreeHeart.StopTimerNoCallBack ();
		Heart++;
	}

	void ReadFile ()
	{
        // The list is read with NFile.rng seeded from the saved seed; NextQuestion later reseeds
        // it from the puzzle index.
        NFile.rng = new System.Random(PlayerPrefs.GetInt("seed"));
		answerList = NFile.TextAssetToList (file);
	}

	/// <summary>
	/// The index is reloaded from PlayerPrefs here, so EndQuestion's increment or
	/// SelectLevel.Select decides which puzzle loads. After the last puzzle the first comes again.
	/// </summary>
	public void NextQuestion ()
	{
		CheckRefillHeart ();
        //rate box
        RateBox.Instance.Show();

        buttonHint.ForEach( i => i.interactable = true);
		currentQuestionIndex = PlayerPrefs.GetInt ("currentQuestionIndex", 0) % answerList.Count;
		CheckLife ();
		// The shown level is the zero-based index, so the first puzzle reads 0.
		levelText.text = currentQuestionIndex.ToString ();
		SetImage ();
		answerText.gameObject.SetActive (false);
		nextQuestion.gameObject.SetActive (false);
        endtext.gameObject.SetActive(false);
        // Both generators are reseeded with the index on every load, so random draws made
        // afterwards, such as Hint's picks, repeat for the same puzzle.
        NFile.rng = new System.Random (currentQuestionIndex);
		UnityEngine.Random.seed = currentQuestionIndex;
		// GetListAnswerColor re-splits the entry and parses every hex color on each call; the
		// color count also sets how many question slots are made.
		colorGroup.CreateColor (GetListAnswerColor());
		colorQuestionGroup.CreateQuestion (GetListAnswerColor().Count);
        NAdManager.Instance.ShowAds();
	}

	void CheckLife ()
	{
		if (isOutOfLife) {
			ShowHeartTimmer ();
		} else {
			mainTimmer.SetActive (false);
		}
	}

	void SetImage ()
	{
		// Only the first image stays visible, showing the "<name>-0" sprite; AnswerCorrect enables
		// the rest one by one.
		imageAnswerList.ForEach (i => i.enabled = false);
		imageAnswerList [0].enabled = true;
		imageAnswerList [0].sprite = GetSpriteQuestion ();
	}


	/// <summary>
	/// index is the position of the chosen color in the answer color list. The first uncolored
	/// question slot takes that color, and the first disabled image shows
	/// GetListSpriteAnswer()[index + 2], because entries 0 and 1 of that list are the base sprite
	/// and "&lt;name&gt;-0": choosing index 0 shows "&lt;name&gt;-1".
	/// </summary>
	public void AnswerCorrect (int index)
	{
		for (int i = 0; i < GetListAnswerColor().Count; i++) {
			if (!colorQuestionGroup.colorQuestionList [i].isSetColor) {
				colorQuestionGroup.colorQuestionList [i].SetColor (GetListAnswerColor () [index]);
				break;
			}
		}

		for (int i = 0; i < imageAnswerList.Count; i++) {
			if (!imageAnswerList [i].enabled) {
				imageAnswerList [i].enabled = true;
				imageAnswerList [i].sprite = GetListSpriteAnswer () [index + 2];
				// Checked only after an image is enabled, so the last correct color finishes the
				// puzzle at once.
				if (CheckEndQuestion ()) {
					EndQuestion ();
				}
				break;
			}
		}

	}

	void EndQuestion ()
	{
        KJCanary.PlaySoundGameClips("win");
		buttonHint.ForEach (i => i.interactable = false);
		answerText.gameObject.SetActive (true);
		nextQuestion.gameObject.SetActive (true);
		answerText.text = GetStringAnswer ();
		imageAnswerList [imageAnswerList.Count - 1].enabled = true;
		imageAnswerList [imageAnswerList.Count - 1].sprite = GetSpriteAnswer ();
		colorGroup.LockAllButton ();
		// The compound assignment both advances the field and saves it; NextQuestion reads this
		// key to load the next puzzle.
		PlayerPrefs.SetInt ("currentQuestionIndex", currentQuestionIndex += 1);
		// Only a first solve of the furthest puzzle raises maxIndex and counts toward a free hint:
		// with maxIndex 5, solving index 5 stores 6, while replaying index 2 changes neither.
		if (currentQuestionIndex > PlayerPrefs.GetInt ("maxIndex", 0)) {
			PlayerPrefs.SetInt ("maxIndex", currentQuestionIndex);
			SetEndText ();
		}
        UnityEngine.Analytics.Analytics.CustomEvent("Level End", new Dictionary<string, object>
            {
                { "level", currentQuestionIndex}
            });
		Fabric.Answers.Answers.LogLevelEnd(currentQuestionIndex.ToString(), currentQuestionIndex, true);
	}

	/// <summary>
	/// Each new solve lowers CountNextHint; at zero one skip and one hint are granted and the
	/// countdown restarts at hintTarget, so with hintTarget 7 every seventh new solve pays out.
	/// </summary>
	void SetEndText ()
	{
		endtext.gameObject.SetActive (true);
		CountNextHint--;
		if (CountNextHint > 0) {
			endtext.text = "Slove "+ CountNextHint+" more puzzle \nfor free hint!";
		} else {
            endtext.text = "You get free hint!";
            SkipCount++;
            HintCount++;
            CountNextHint = hintTarget;
        }
	}

	/// <summary>
	/// Returns true once the number of enabled images exceeds the color count, that is the question
	/// image plus one per color: with 3 colors it needs 4 enabled images.
	/// </summary>
	public bool CheckEndQuestion ()
	{
		int count = 0;
		for (int i = 0; i < imageAnswerList.Count; i++) {
			if (imageAnswerList [i].enabled) {
				if (count == GetListAnswerColor().Count) {
					return true;
				} else {
					count++;
				}
			}
		}
		return false;
	}

	public void AnswerIncorrect ()
	{
		// No lower bound is applied here; isOutOfLife treats any value at or below zero as empty.
		Heart--;

        KJCanary.PlaySoundGameClips("error");
		CheckRefillHeart ();
		if (isOutOfLife) {
			ShowHeartTimmer ();
		}
	}

	public bool isOutOfLife {
		get {
			if (Heart <= 0) {
				return true;
			} else {
				return false;
			}
		}
	}

	public void ShowHeartTimmer ()
	{
		mainTimmer.SetActive (true);

        // The wait grows with the puzzle index and is capped: index 40 gives 5 + 40 = 45 seconds,
        // while index 400 gives 405, which is cut to 300.
        int timeSet = timeForFreeRefill + Mathf.FloorToInt(currentQuestionIndex);
        if (timeSet > timeForRefill) {
            timeSet = timeForRefill;
        }
		refillFreeHeart.StartTimerSeconds (timeSet, CallBackTimer);
		// With the starting value 3, every third out-of-life event shows the promotion popup and
		// logs it to both analytics services.
		countForPromotion--;
        Answers.LogCustom("Out of life", new Dictionary<string, object>() { { "Position", "Out of life" }, { "Level", PlayerPrefs.GetInt("currentQuestionIndex", 0) } });
        UnityEngine.Analytics.Analytics.CustomEvent("Out of life", new Dictionary<string, object>()
            {
                {"Position", "Out of life"},
                {"Level", PlayerPrefs.GetInt("currentQuestionIndex", 0)}
            });
		if (countForPromotion == 0) {
			countForPromotion = 3;
			promotionPopup.Show ();
            Answers.LogContentView("IAP Promotion", "Promotion", "ShowHeartTimmer", new Dictionary<string, object>() { {"Level",currentQuestionIndex } });
            UnityEngine.Analytics.Analytics.CustomEvent("IAP Promotion", new Dictionary<string, object>()
            {
                {"Position", "ShowHeartTimmer" },
                {"Level", currentQuestionIndex}
            });
        }
	}

	void HideHeartTimmer ()
	{
		mainTimmer.SetActive (false);
	}

	/// <summary>
	/// Callback of the out-of-life timer: hides it and restores one heart.
	/// </summary>
	void CallBackTimer ()
	{
		HideHeartTimmer ();
		Heart++;
	}

	public void Skip ()
	{
		// With no skips left the purchase popup opens instead, and nothing is spent.
		if(SkipCount <= 0){
            iapfull.Show();
			return;
		}
		SkipCount--;
		// Every question slot gets its correct color before EndQuestion reveals the answer.
		for (int i = 0; i < GetListAnswerColor().Count; i++) {
			colorQuestionGroup.colorQuestionList [i].SetColor (GetListAnswerColor () [i]);
		}
		EndQuestion ();
	}

	public void Hint ()
	{
        if(HintCount <= 0){
			iapfull.Show();
			return;
		}
		// Hides randomly picked color buttons that are wrong and still visible, for at most 100
		// draws. Because removed is checked before it is incremented, the fourth hidden button
		// returns early; fewer hidden buttons still cost one hint after the loop.
		int removed = 0;
		for (int i = 0; i < 100; i++) {
			int random = UnityEngine.Random.Range (0, colorGroup.colorAnswerList.Count);
			if (!colorGroup.colorAnswerList [random].isCorrect && colorGroup.colorAnswerList[random].image.enabled) {
				colorGroup.colorAnswerList [random].image.enabled = false;
				if (removed == 3) {
					HintCount--;
					return;
				}
				removed++;
			}
		}
        HintCount--;
	}

	string[] GetAnswerList ()
	{
		// ","[0] is the comma character, so each field between commas becomes one element.
		return answerList [currentQuestionIndex].Split (","[0]);
	}

	string GetStringAnswer ()
	{
		return GetAnswerList () [0].ToUpper ();
	}

	List<Color> GetListAnswerColor ()
	{
		List<Color> listAnswerColor = new List<Color> ();
		// Colors start at field 2, after the answer and the sprite name.
		for (int i = 2; i < GetAnswerList ().Length; i++) {
			listAnswerColor.Add (NColor.hexToColor (GetAnswerList () [i]));
		}
		return listAnswerColor;
	}

	Sprite GetSpriteQuestion ()
	{
		return Resources.Load<Sprite> (GetAnswerList () [1] + "-" + 0);
	}


	Sprite GetSpriteAnswer ()
	{
		return Resources.Load<Sprite> (GetAnswerList () [1]);
	}

	/// <summary>
	/// Entry 0 is the base sprite and entry i + 1 is "&lt;name&gt;-i" for each field index i, so
	/// the list has one more entry than the line has fields; Resources.Load gives null for names
	/// with no sprite.
	/// </summary>
	List<Sprite> GetListSpriteAnswer ()
	{
		List<Sprite> listSprite = new List<Sprite> ();
		string imageName = GetAnswerList () [1];
		listSprite.Add (Resources.Load<Sprite> (imageName));

		for (int i = 0; i < GetAnswerList ().Length; i++) {
            listSprite.Add (Resources.Load<Sprite> (imageName + "-" + i));
		}

		return listSprite;
	}


	public int Heart {

		get{ return heart;} 

		set{ 
			heart = value;
			// heartMaxText shows only while hearts are below maxHeart; values above the cap, such
			// as after a purchase, are kept.
			if (heart >= maxHeart) {
				heartMaxText.gameObject.SetActive (false);
			} else {
                heartMaxText.gameObject.SetActive (true);
			}
			heartText.text = heart.ToString ();
			PlayerPrefs.SetInt ("heart", heart);
		}
	}

	public int SkipCount {

		get{ return skip;} 

		set{ 
			skip = value;
			countSkipText.text = skip.ToString();
			PlayerPrefs.SetInt ("SkipCount", skip);
		}
	}
	public int HintCount {

		get{ return hint;} 

		set{ 
			hint = value;
			countHintText.text = hint.ToString();
			PlayerPrefs.SetInt ("HintCount", hint);
		}
	}

	public int CountNextHint {
		get { return countNextHint; }
		set { countNextHint = value; PlayerPrefs.SetInt("CountNextHint", countNextHint); }
	}


	public void WatchRewardVideo ()
	{
        NAdManager.Instance.ShowAdRewardUnity (AddRewardVideo);
	}

	void AddRewardVideo ()
	{
        // A finished reward video gives five hearts and no skips or hints.
        IAPBuy(5, 0);
        KJCanary.PlaySoundGameClips("collect coin");
		freeHeart.StartTimer (5);
	}

	/// <summary>
	/// The second argument adds to both the skip and the hint counters.
	/// </summary>
	public void IAPBuy (int heart, int hint)
	{
		Heart = Heart + heart;
		SkipCount = SkipCount + hint;
        HintCount =  HintCount + hint;
       
	}
}
