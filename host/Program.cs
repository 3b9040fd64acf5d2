// The host: does Unity's part and no more. It builds the two scenes in code, as their scene files
// would, runs the frames, takes typed taps and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PaperPlaneTools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Console host: Main calls Start once, then hands each input line to Do until input ends or quit
/// is typed. Every command is followed by one frame and a full print of the active scene. Objects
/// are addressed by the names Named gives them. The scene builders wire components by assigning
/// their fields directly, in the order their Awake and Start calls need.
/// </summary>
public static class Program
{
    /// <summary>Where the review form posts: the ReviewServer on this machine.</summary>
    public static string reviewUrl = Environment.GetEnvironmentVariable("REVIEW_URL") ?? "http://localhost:8080/add_review";
    /// <summary>
    /// Shared by the locked overlay of each level entry and the empty question frame, so both print
    /// with the same hex colour.
    /// </summary>
    static readonly Color grey = new Color(0.5f, 0.5f, 0.5f);
    /// <summary>
    /// Time of the previous frame; Frame takes each deltaTime from it, so it must be set before the
    /// first Frame runs.
    /// </summary>
    static DateTime lastFrame;

    public static void Main()
    {
        // The PLAYERPREFS variable picks the settings file; without it the file is playerprefs.txt
        // in the working directory.
        Start(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
        string line;
        // The loop stops at end of input, when ReadLine gives null, or after quit, the only
        // command for which Do returns false.
        while ((line = Console.ReadLine()) != null && Do(line))
        {
        }
    }

    /// <summary>Opens the saved settings and shows the level list.</summary>
    public static void Start(string playerPrefsFile)
    {
        PlayerPrefs.Open(playerPrefsFile);
        SceneManager.scenes["Select"] = BuildSelect;
        SceneManager.scenes["Game"] = BuildGame;
        // Clears the scene and runs BuildSelect; components wake while they are added, but Start
        // waits for the frame below.
        SceneManager.LoadScene("Select");
        // Set right before the first frame, so that frame's deltaTime is close to zero rather than
        // the time since startup.
        lastFrame = DateTime.Now;
        Frame();
        Print();
    }

    /// <summary>Runs one typed command, then a frame, and prints the screen; false on quit.</summary>
    public static bool Do(string command)
    {
        // Splitting into at most two parts keeps the spaces of the argument, e.g. "type ReviewText
        // great game" gives the command "type" and the rest "ReviewText great game". An empty line
        // gives one empty word and falls to the default case.
        string[] words = command.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                GameObject target = Find(rest);
                Button button = target?.GetComponent<Button>();
                // With no Button by that name, the word is handed to the alert adapter as a button
                // title, so "tap Later" answers a rate prompt that is on screen.
                if (button == null) Alert.adapter.HandleEvent("tap", rest);
                else if (!button.Tap()) Console.WriteLine("can't tap " + rest);
                break;
            case "type":
                // Second split: "ReviewText great game" gives the field name "ReviewText" and the
                // text "great game".
                string[] field = rest.Split(' ', 2);
                InputField input = Find(field[0])?.GetComponent<InputField>();
                if (input == null) Console.WriteLine("no input field " + field[0]);
                else input.text = field.Length > 1 ? field[1] : "";
                break;
            case "wait":
                // A non-numeric argument makes double.Parse throw, and nothing here catches it.
                DateTime until = DateTime.Now.AddSeconds(double.Parse(rest));
                while (DateTime.Now < until)
                {
                    // Frames run about every 20 ms for the whole wait, so timers advance in real
                    // time, with deltaTime near 0.02 each.
                    Thread.Sleep(20);
                    Frame();
                }
                break;
            case "quit":
                // Behaviours get OnApplicationQuit here; no frame or print follows, since Do
                // returns at once.
                SceneManager.Quit();
                return false;
            default:
                Console.WriteLine("commands: tap NAME, type NAME TEXT, wait SECONDS, quit");
                break;
        }
        // Every other command, an unknown one included, ends with one more frame, so the effect of
        // a tap shows in the same print.
        Frame();
        Print();
        return true;
    }

    static void Frame()
    {
        DateTime now = DateTime.Now;
        // deltaTime is wall-clock time between frames, e.g. frames 0.25 s apart give 0.25.
        SceneManager.RunFrame((float)(now - lastFrame).TotalSeconds);
        lastFrame = now;
    }

    /// <summary>Each object by its name; the k-th of a name after the first is "name#k".</summary>
    static IEnumerable<(string name, GameObject go)> Named()
    {
        var seen = new Dictionary<string, int>();
        // All yields parents before their children, so the numbering follows scene order. Adding
        // or removing objects can shift which one is "#1".
        foreach (GameObject go in SceneManager.All())
        {
            seen.TryGetValue(go.name, out int k);
            seen[go.name] = k + 1;
            // Three objects named "Tile" come out as "Tile", "Tile#1" and "Tile#2".
            yield return (k == 0 ? go.name : go.name + "#" + k, go);
        }
    }

    static GameObject Find(string name)
    {
        // With no match, FirstOrDefault gives the default tuple, whose go is null, so an unknown
        // name gives null.
        return Named().FirstOrDefault(n => n.name == name).go;
    }

    static void Print()
    {
        Console.WriteLine("----");
        // Objects inside a hidden parent are skipped, and prefabs taken out of the roots are never
        // listed.
        foreach (var (name, go) in Named().Where(n => n.go.activeInHierarchy))
        {
            var parts = new List<string>();
            Text text = go.GetComponent<Text>();
            InputField input = go.GetComponent<InputField>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            // Line breaks become spaces, so each object keeps to one printed line.
            if (text != null) parts.Add("\"" + text.text.Replace("\n", " ") + "\"");
            if (input != null) parts.Add("input \"" + input.text + "\"");
            // An image with no sprite is shown by its colour; a disabled image still prints,
            // marked hidden.
            if (image != null) parts.Add((image.sprite != null ? image.sprite.name : "#" + NColor.colorToHex(image.color)) + (image.enabled ? "" : " hidden"));
            if (button != null) parts.Add((button.interactable ? "tap" : "locked") + Tint(button));
            // An object with none of the four components is not printed, e.g. a bare parent like
            // LevelGroup.
            if (parts.Count > 0) Console.WriteLine(name + ": " + string.Join(", ", parts));
        }
    }

    /// <summary>A button's colour is told only where it isn't the default white.</summary>
    static string Tint(Button button)
    {
        string hex = NColor.colorToHex(button.colors.normalColor);
        // Only the exact string "FFFFFF" counts as white; any other colour is appended after a
        // "#".
        return hex == "FFFFFF" ? "" : " #" + hex;
    }

    static GameObject Add(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // The constructor already put the object among the roots; SetParent moves it out of them
        // and under the parent.
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>A prefab is an asset, not a part of the scene.</summary>
    static GameObject Prefab(string name)
    {
        GameObject go = Add(name);
        // Taken out of the roots, the prefab is never framed, printed or found by name. Its
        // components still woke while it was built, since AddComponent calls Awake at once.
        SceneManager.roots.Remove(go);
        return go;
    }

    static Text Label(string name, string text, Transform parent = null)
    {
        Text label = Add(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Click(GameObject go, UnityAction onClick)
    {
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Button ImageButton(string name, UnityAction onClick, Transform parent = null)
    {
        GameObject go = Add(name, parent);
        go.AddComponent<Image>();
        return Click(go, onClick);
    }

    static void Localize(Text label, string thai, string eng)
    {
        // The label is created empty; only the two strings for each language are set here.
        NLocalText local = label.gameObject.AddComponent<NLocalText>();
        local.thai = thai;
        local.eng = eng;
    }

    static void Analytic(Button button, string eventName)
    {
        ButtonAnalytic analytic = button.gameObject.AddComponent<ButtonAnalytic>();
        // In this Object stub, name is a field of the component itself, so the GameObject keeps
        // its own name.
        analytic.name = eventName;
        // Every analytic button built here reports the same position, "Game".
        analytic.positionName = "Game";
    }

    static NTimer Timer(GameObject go)
    {
        NTimer timer = go.AddComponent<NTimer>();
        // The timer's main object is the object it sits on.
        timer.mainObjectTimmer = go;
        // The timer's text is a child named after its object, e.g. "RefillHeartTime", so it hides
        // along with it.
        timer.timerText = Label(go.name + "Time", "", go.transform);
        return timer;
    }

    static NPopup Popup(string name, string text)
    {
        GameObject go = Add(name);
        Label(name + "Text", text, go.transform);
        // The close button hides the whole popup object, text included.
        ImageButton(name + "Close", () => go.SetActive(false), go.transform);
        // The object is hidden before NPopup is added. Its Awake still runs at once, but its Start
        // waits until the popup is shown.
        go.SetActive(false);
        return go.AddComponent<NPopup>();
    }

    static void BuildSelect()
    {
        // The highest-level text is a separate root label, "MaxLevel".
        Add("SelectController").AddComponent<SelectController>().levelText = Label("MaxLevel", "");
        GameObject entry = Prefab("Level");
        SelectLevel level = entry.AddComponent<SelectLevel>();
        // The SelectLevel's fields point into the prefab, and the button's click goes to this
        // prefab's own Select.
        level.animator = entry.AddComponent<Animator>();
        level.button = Click(entry, level.Select);
        level.image = Add("Picture", entry.transform).AddComponent<Image>();
        level.locked = Add("Locked", entry.transform).AddComponent<Image>();
        // The lock overlay is grey, while the level picture keeps its default colour.
        level.locked.color = grey;
        SelectLevelGroup group = Add("LevelGroup").AddComponent<SelectLevelGroup>();
        // The group holds the template entry and the same levels resource that GameController
        // reads.
        group.prefab = entry;
        group.file = Resources.Load<TextAsset>("levels");
    }

    static void BuildGame()
    {
        // These wake before GameController starts, and the timers start before it hides their panel.
        NAdManager ads = Add("AdManager").AddComponent<NAdManager>();
        // Both are plain ad unit ids, passed into the banner and interstitial when ads are shown.
        ads.bannerId = "game-banner";
        ads.interstitialId = "game-interstitial";
        Add("IAPController").AddComponent<IAPController>();
        RateBoxPrefabScript rateBox = Add("RateBox").AddComponent<RateBoxPrefabScript>();
        // RateBoxPrefabScript copies this id into RateBox.Instance in its Start, so it is set only
        // after the first frame.
        rateBox.playMarketAppBundleId = "com.example.colourpuzzle";
        Add("Reminder").AddComponent<NNofi>();
        Add("Memory").AddComponent<NMemory>();
        Localize(Label("Title", ""), "หาสีของภาพ", "Find the colours of the picture");

        // The heart panel is GameController's mainTimmer and holds the two refill timers. The
        // video timer sits outside it.
        GameObject heartPanel = Add("HeartPanel");
        Localize(Label("HeartPanelTitle", "", heartPanel.transform), "หัวใจหมดแล้ว", "Out of hearts");
        NTimer refillFreeHeart = Timer(Add("RefillFreeHeart", heartPanel.transform));
        NTimer refillHeart = Timer(Add("RefillHeart", heartPanel.transform));
        GameObject video = Add("Video");
        video.AddComponent<Image>();
        NTimer freeHeart = Timer(video);

        GameController game = Add("GameController").AddComponent<GameController>();
        game.file = Resources.Load<TextAsset>("levels");
        game.mainTimmer = heartPanel;
        game.refillFreeHeart = refillFreeHeart;
        game.refillHeart = refillHeart;
        game.freeHeart = freeHeart;
        // The timer's button is set only after Timer built it, and a tap on Video goes to
        // WatchRewardVideo.
        freeHeart.button = Click(video, game.WatchRewardVideo);
        Analytic(freeHeart.button, "Rewarded Video");

        game.levelText = Label("Level", "");
        game.heartText = Label("Heart", "");
        game.heartMaxText = Label("HeartMax", "+");
        // Six answer pictures, Picture0 to Picture5, each a separate root object.
        game.imageAnswerList = Enumerable.Range(0, 6).Select(i => Add("Picture" + i).AddComponent<Image>()).ToList();
        game.colorQuestionGroup = Add("Frames").AddComponent<ColorQuestionGroup>();
        // The question list starts empty, with the frame prefab below as its template.
        game.colorQuestionGroup.colorQuestionList = new List<ColorQuestion>();
        GameObject frame = Prefab("Frame");
        ColorQuestion question = frame.AddComponent<ColorQuestion>();
        question.image = frame.AddComponent<Image>();
        // An unfilled frame prints grey.
        question.image.color = grey;
        game.colorQuestionGroup.prefabQuestionFrame = frame;

        game.colorGroup = Add("Tiles").AddComponent<ColorGroup>();
        game.colorGroup.colorAnswerList = new List<ColorAnswer>();
        // Twelve tiles, Tile0 to Tile11, children of Tiles and listed in that order. Each tile's
        // click goes to its own ColorAnswer.
        for (int i = 0; i < 12; i++)
        {
            GameObject tile = Add("Tile" + i, game.colorGroup.transform);
            ColorAnswer answer = tile.AddComponent<ColorAnswer>();
            answer.image = tile.AddComponent<Image>();
            answer.button = Click(tile, answer.OnClick);
            game.colorGroup.colorAnswerList.Add(answer);
        }

        game.answerText = Label("Answer", "");
        game.endtext = Label("EndText", "");
        game.nextQuestion = Label("Next", "Next");
        // The "Next" label is itself the tappable button.
        Click(game.nextQuestion.gameObject, game.NextQuestion);
        Button hint = ImageButton("Hint", game.Hint);
        Button skip = ImageButton("Skip", game.Skip);
        Analytic(hint, "Hint");
        Analytic(skip, "Skip");
        // The counts are children of their buttons, so they print as HintCount and SkipCount.
        game.countHintText = Label("HintCount", "", hint.transform);
        game.countSkipText = Label("SkipCount", "", skip.transform);
        // The list holds hint first, then skip.
        game.buttonHint = new List<Button> { hint, skip };
        // Both popups start hidden and keep their own close buttons.
        game.promotionPopup = Popup("Promotion", "Special offer: hearts, hints and skips");
        game.iapfull = Popup("Shop", "Buy hearts, hints and skips");

        GameObject rateUs = Add("RateUs");
        // The button and NRateUs share one object, and a tap calls its RateUs.
        Click(rateUs, rateUs.AddComponent<NRateUs>().RateUs);
        GameObject reviewPanel = Add("ReviewPanel");
        // Feedback lives outside the review panel, so it can still open the panel while the panel
        // is hidden.
        ImageButton("Feedback", () => reviewPanel.SetActive(true));
        NSendReviewData review = reviewPanel.AddComponent<NSendReviewData>();
        review.url = reviewUrl;
        review.panel = reviewPanel;
        review.ratebox = rateBox;
        // Every form part is a child of the panel, so hiding the panel hides all of them.
        review.review = Add("ReviewText", reviewPanel.transform).AddComponent<InputField>();
        review.oneBtn = ImageButton("Star1", review.oneStar, reviewPanel.transform);
        review.twoBtn = ImageButton("Star2", review.twoStar, reviewPanel.transform);
        review.threeBtn = ImageButton("Star3", review.threeStar, reviewPanel.transform);
        ImageButton("Send", review.StartSendQuestion, reviewPanel.transform);
        ImageButton("CloseReview", review.End, reviewPanel.transform);
        // The thank-you label is a child of the panel as well, passed to the form as a whole
        // object.
        review.completePanel = Label("ReviewComplete", "Thank you for your review!", reviewPanel.transform).gameObject;
        // The panel is hidden only after all its parts exist. Their Awake has already run, but
        // Start waits until Feedback opens the panel.
        reviewPanel.SetActive(false);
    }
}
