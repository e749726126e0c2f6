// The start, doing the host's part: it builds in code the objects that the game's scene would
// hold, with their fields set and their buttons joined as an editor would, then plays it from
// commands read on stdin, printing the screen after each one.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Drives the whole program: the constructor points Resources at the data folder and builds every
/// scene object, Start runs the first frame that wakes them, and each Run plays one command. Both
/// Start and Run return whatever was printed during the call followed by the screen listing.
/// </summary>
public class Game
{
    /// <summary>
    /// Every frame the host runs lasts this many seconds: a click and a key press each take whole
    /// frames of it, and wait turns its seconds into a count of them, so wait 1 runs 10 frames.
    /// </summary>
    public const float FrameLength = 0.1f;

    /// <summary>
    /// The two arrays match entry for entry, the first name with the first colour, and both go to
    /// the ZoneGenerator at the same time, so keep them in step when editing either one.
    /// </summary>
    static readonly string[] colorNames = { "Rouge", "Vert", "Bleu", "Jaune", "Cyan", "Magenta" };
    static readonly Color[] colorList =
    {
        new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f),
        new Color(1f, 1f, 0f), new Color(0f, 1f, 1f), new Color(1f, 0f, 1f)
    };

    public static void Main(string[] args)
    {
        // A first argument, when given, replaces the default data folder beside the executable.
        var game = new Game(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Resources"));
        Console.Write(game.Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped, and every other line is echoed after "> " before its
            // output; the loop ends only when stdin ends.
            if (line.Trim().Length > 0)
                Console.Write("\n> " + line.Trim() + "\n" + game.Run(line));
        }
    }

    /// <summary>
    /// Builds the scene on the sheet and images of dataFolder; nothing runs before Start.
    /// </summary>
    public Game(string dataFolder)
    {
        // This must be set before Build, because Build loads the Documents sheet through Resources
        // at once.
        Resources.folder = dataFolder;
        Build();
    }

    /// <summary>
    /// The first frame, which wakes the scene, then the screen.
    /// </summary>
    public string Start()
    {
        // The first Engine.Frame is the one that sends Awake, OnEnable and Start to everything
        // Build made, so Start must come before any Run.
        return Capture(() => Engine.Frame(FrameLength));
    }

    /// <summary>
    /// click NAME, click (empty space), key KEY or wait SECONDS; what it printed, then the screen.
    /// </summary>
    public string Run(string command)
    {
        return Capture(() => Do(command.Trim()));
    }

    static string Capture(Action action)
    {
        // Console.Out is swapped for a StringWriter while the action runs, so the result gathers
        // whatever the commands and the scripts print.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // The finally block puts the real writer back even when the action throws; without it,
            // all later output, Main's included, would go into a writer that is never read.
            Console.SetOut(console);
        }
        // The screen is listed only after the console is restored, one line per shown element,
        // with a closing newline.
        return output + string.Join("\n", Engine.Screen()) + "\n";
    }

    static void Do(string command)
    {
        // Splitting at the first space only keeps the whole rest of the line as the argument, so
        // "click Chapter1" gives the verb click and the name Chapter1, and a name with spaces
        // stays in one piece.
        string[] words = command.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // A bare click presses on empty space: Engine.Click with null still runs its press
                // frame and its release frame, but it calls no handler.
                if (argument.Length == 0)
                {
                    Engine.Click(null, FrameLength);
                    return;
                }
                // Engine.Find prefers an active object of that name, so when names repeat, the one
                // in play is chosen.
                GameObject target = Engine.Find(argument);
                // A known object can still refuse the click. This happens when it is inactive,
                // when its Graphic is not a raycast target, or when a CanvasGroup on it or above
                // it blocks raycasts, as on every hidden panel made by Panel.
                if (target == null)
                    Console.WriteLine("unknown object: " + argument);
                else if (!Engine.Click(target, FrameLength))
                    Console.WriteLine(argument + " takes no click");
                return;
            case "key":
                // The match against the KeyCode names ignores case, and None is left out, so "key
                // none" is reported as unknown instead of pressing nothing.
                string key = Enum.GetNames(typeof(KeyCode)).FirstOrDefault(x => x != "None" && string.Equals(x, argument, StringComparison.OrdinalIgnoreCase));
                if (key == null)
                    Console.WriteLine("unknown key: " + argument);
                else
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key), FrameLength);
                return;
            case "wait":
                // Parsing uses the invariant culture, so "0.5" reads the same whatever the
                // machine's locale; negative and non-numeric arguments are refused.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f)
                {
                    Console.WriteLine("wait takes a number of seconds: " + argument);
                    return;
                }
                // The seconds are rounded to whole frames: 0.6 s gives 6 frames, 0.04 s gives
                // none, and 0.06 s gives one.
                for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--)
                    Engine.Frame(FrameLength);
                return;
            default:
                Console.WriteLine("unknown command: " + command);
                return;
        }
    }

    /// <summary>
    /// Build wires every object the way an editor would before play. Components are added and their
    /// fields are set, but none of them runs until the first frame of Start. Objects given a null
    /// parent are the top-level ones.
    /// </summary>
    void Build()
    {
        GameObject managers = Node("Managers", null);
        managers.AddComponent<DocumentLoader>().targetAsset = Resources.Load<TextAsset>("Documents");
        SoundManager sounds = managers.AddComponent<SoundManager>();
        // Each AudioClip is named after one SoundManager.Sound member, in the enum's order, so the
        // clips line up index for index with the enum.
        sounds.clips = Enum.GetNames(typeof(SoundManager.Sound)).Select(x => new AudioClip { name = x }).ToArray();
        sounds.source = managers.AddComponent<AudioSource>();
        ScoreManager score = managers.AddComponent<ScoreManager>();
        Timer timer = managers.AddComponent<Timer>();
        ModeManager modeManager = managers.AddComponent<ModeManager>();
        TrueFalseMode trueFalse = managers.AddComponent<TrueFalseMode>();
        CategoryMode firstEvidence = managers.AddComponent<CategoryMode>();
        CategoryMode multipleEvidences = managers.AddComponent<CategoryMode>();
        trueFalse.mode = Mode.TrueFalse;
        firstEvidence.mode = Mode.FirstEvidence;
        multipleEvidences.mode = Mode.MultipleEvidences;
        // The list follows the Mode enum's order: TrueFalse, FirstEvidence, MultipleEvidences.
        modeManager.modeBehaviors = new ModeBehavior[] { trueFalse, firstEvidence, multipleEvidences };
        // The chapter loop below makes one button per title, so the length of titles decides how
        // many chapters are offered; descriptions has one entry to match.
        modeManager.titles = new[] { "S'informer en ligne" };
        modeManager.descriptions = new[] { "Articles, tracts, publications : apprenez à repérer les documents trompeurs." };

        // The start screen is the only panel built as shown; every other Panel call passes false.
        StartScreen startScreen = Panel<StartScreen>("StartScreen", null, true);
        startScreen.title = "Vrai ou fake ?";
        startScreen.description = "Chapitre après chapitre, repérez les faux documents parmi les documents fiables.";
        Label("GameTitle", startScreen.transform, "Vrai ou fake ?");
        // Listeners run in the order they are given, so DisplayIntro is called before the start
        // screen fades out.
        ButtonTo("PlayButton", startScreen.transform, "Jouer", 0, -100, startScreen.DisplayIntro, startScreen.FadeOut);

        IntroScreen intro = Panel<IntroScreen>("Intro", null, false);
        intro.uiText_Title = Label("IntroTitle", intro.transform, "");
        intro.uiText_Description = Label("IntroDescription", intro.transform, "");
        // Only intro is passed as the panel to hide; no panel is passed to show.
        Switch("IntroClose", intro.transform, "Continuer", null, intro);

        DisplayChapterCanvas chapters = Panel<DisplayChapterCanvas>("ChapterSelection", null, false);
        startScreen.chapterSelection = chapters;
        Label("ChapterSelectionTitle", chapters.transform, "Choisissez un chapitre");
        for (int i = 0; i < modeManager.titles.Length; i++)
        {
            // The index is copied into a local so that each lambda keeps its own chapter number.
            // Capturing i would give every button the value that the loop ends on.
            int chapter = i;
            // The buttons step down by 80 units each: Chapter1 sits at y 0 and Chapter2 at y -80.
            Button button = ButtonTo("Chapter" + (i + 1), chapters.transform, modeManager.titles[i], 0, -80 * i, () => modeManager.SetChapter(chapter), chapters.FadeOut);
            button.gameObject.AddComponent<BounceOnClick>();
        }

        ModeSelection modeSelection = Panel<ModeSelection>("ModeSelection", null, false);
        Label("ModeSelectionTitle", modeSelection.transform, "Choisissez un mode de jeu");
        ModeButton("Mode1Button", modeSelection.transform, Mode.TrueFalse, "Vrai ou fake", "Pour chaque document, dites s'il est fiable ou fake.");
        ModeButton("Mode2Button", modeSelection.transform, Mode.FirstEvidence, "Premier indice", "Touchez dans le document les éléments de la catégorie demandée.");
        ModeButton("Mode3Button", modeSelection.transform, Mode.MultipleEvidences, "Plusieurs indices", "Retrouvez tous les indices du document, catégorie après catégorie.");

        DIsplayTitle modeTitle = Panel<DIsplayTitle>("ModeTitle", null, false);
        modeTitle.title = Label("ModeTitleText", modeTitle.transform, "");
        modeTitle.subtitle = Label("ModeSubtitleText", modeTitle.transform, "");
        Label("ModeTitleHint", modeTitle.transform, "Touchez l'écran pour commencer");

        MainCanvas main = Panel<MainCanvas>("MainCanvas", null, false);
        GameObject area = Node("DocumentArea", main.transform);
        ((RectTransform)area.transform).sizeDelta = new Vector2(600, 400);
        DisplayDocument document = area.AddComponent<DisplayDocument>();
        document.base_image = Picture("BaseImage", area.transform, Color.white, 600, 400, 0, 0);
        document.base_image.gameObject.AddComponent<AspectRatioFitter>();
        document.mask_image = Picture("MaskImage", area.transform, Color.white, 600, 400, 0, 0);

        // The zone is a template that is handed to the ZoneGenerator and given no parent here. Its
        // CanvasGroup and half-transparent green Image come with it.
        GameObject zone = GameObject.Prefab("Zone");
        zone.AddComponent<CanvasGroup>();
        Image zoneImage = zone.AddComponent<Image>();
        zoneImage.color = new Color(0f, 1f, 0f, 0.5f);
        zone.AddComponent<DisplayDocomentElement>().image = zoneImage;
        ZoneGenerator zones = area.AddComponent<ZoneGenerator>();
        zones.zonePrefab = zone;
        zones.parent = area.transform;
        zones.maxWidth = zones.maxHeight = (RectTransform)area.transform;
        zones.colorNames = colorNames;
        zones.colorList = colorList;

        // One grid-part template serves both the game grid and the results grid, so any change
        // made to it shows up in both.
        GameObject gridPart = GameObject.Prefab("GridPart");
        gridPart.AddComponent<CanvasGroup>();
        GridPart part = gridPart.AddComponent<GridPart>();
        part.image = gridPart.AddComponent<Image>();
        part.image.rectTransform.sizeDelta = new Vector2(40, 40);
        part.outline = gridPart.AddComponent<Outline>();
        part.stamp_Obj = Label("Stamp", gridPart.transform, "FAKE").gameObject;
        main.displayGrid = Grid("Grid", main.transform, gridPart);

        timer.rectTransform = Picture("TimerBar", main.transform, Color.green, 600, 20, 0, 230).rectTransform;
        timer.uiText = Label("TimerBonus", main.transform, "");
        timer.outOfTimeDisplayable = Panel<Displayable>("OutOfTime", main.transform, false);
        Label("OutOfTimeText", timer.outOfTimeDisplayable.transform, "Temps écoulé !");
        ButtonTo("ContinueButton", timer.outOfTimeDisplayable.transform, "Continuer", 0, -60, timer.Continue);

        score.uiText = Label("Score", main.transform, "0");
        score.uiText_Feedback = Label("ScoreFeedback", main.transform, "");
        score.thumbsUp_Displayable = Panel<Displayable>("ThumbsUp", main.transform, false);
        Picture("ThumbsUpImage", score.thumbsUp_Displayable.transform, Color.green, 60, 60, 250, 200);
        score.thumbsDown_Displayable = Panel<Displayable>("ThumbsDown", main.transform, false);
        Picture("ThumbsDownImage", score.thumbsDown_Displayable.transform, Color.red, 60, 60, 250, 200);

        // TrueFalseGroup is a plain node with no CanvasGroup of its own, so its buttons depend on
        // the CanvasGroup of MainCanvas for alpha and for clicks.
        trueFalse.mainCanvas_Group = Node("TrueFalseGroup", main.transform);
        // GetComponent returns the white Image that Labelled put on the button's own object.
        trueFalse.fakeButton = ButtonTo("FakeButton", trueFalse.mainCanvas_Group.transform, "Fake", -150, -250, trueFalse.PressFake).GetComponent<Image>();
        trueFalse.notFakeButton = ButtonTo("NotFakeButton", trueFalse.mainCanvas_Group.transform, "Pas fake", 150, -250, trueFalse.PressNotFake).GetComponent<Image>();

        GameObject categoryGroup = Node("CategoryGroup", main.transform);
        Text category = Label("Category", categoryGroup.transform, "");
        Text count = Label("CategoryCount", categoryGroup.transform, "");
        Displayable feedbackGroup = Panel<Displayable>("FeedbackGroup", categoryGroup.transform, false);
        Text feedback = Label("Feedback", feedbackGroup.transform, "");
        // Both category modes share one set of widgets, so whichever mode is playing writes to the
        // same Category, CategoryCount and Feedback texts.
        foreach (CategoryMode mode in new[] { firstEvidence, multipleEvidences })
        {
            mode.mainCanvas_Group = categoryGroup;
            mode.uiText_CurrentCategory = category;
            mode.uiText_categoryCount = count;
            mode.feedback_Group = feedbackGroup;
            mode.uiText_Feedback = feedback;
        }

        // The Definition panel is made a root, not a child of MainCanvas. This means the alpha and
        // blocksRaycasts of MainCanvas's CanvasGroup do not hide it or stop its clicks.
        main.definition_Displayable = Panel<Displayable>("Definition", null, false);
        main.definition_Title = Label("DefinitionTitle", main.definition_Displayable.transform, "");
        main.definition_Description = Label("DefinitionText", main.definition_Displayable.transform, "");
        ButtonTo("DefinitionClose", main.definition_Displayable.transform, "J'ai compris", 0, -100, main.HideDefinition);

        DisplayTransition transition = Panel<DisplayTransition>("Transition", null, false);
        transition.uiText_Title = Label("TransitionTitle", transition.transform, "");
        transition.uiText_CountDown = Label("CountDown", transition.transform, "3");

        DisplayScore results = Panel<DisplayScore>("Results", null, false);
        Label("ResultsTitle", results.transform, "Résultats");
        results.uiText_Score = Label("ResultsScore", results.transform, "");
        results.uiText_CorrectElements = Label("ResultsCorrect", results.transform, "");
        results.displayGrid = Grid("ResultsGrid", results.transform, gridPart);
        results.goodFeedback_Obj = Panel<Displayable>("GoodFeedback", results.transform, false);
        Label("GoodFeedbackText", results.goodFeedback_Obj.transform, "Bravo, sans faute !");
        results.badFeedback_Obj = Panel<Displayable>("BadFeedback", results.transform, false);
        Label("BadFeedbackText", results.badFeedback_Obj.transform, "Encore un effort !");
        Switch("ResultsBack", results.transform, "Changer de mode", modeSelection, results);

        DisplayDocumentCanvas documentList = Panel<DisplayDocumentCanvas>("DocumentList", null, false);
        Label("DocumentListTitle", documentList.transform, "Tous les documents");
        GameObject entry = GameObject.Prefab("DocumentEntry");
        CanvasGroup entryGroup = entry.AddComponent<CanvasGroup>();
        // The entry template starts at alpha 0, which the screen listing treats as hidden.
        entryGroup.alpha = 0f;
        DisplayDocument_Menu menu = entry.AddComponent<DisplayDocument_Menu>();
        menu.image = entry.AddComponent<Image>();
        menu.image.rectTransform.sizeDelta = new Vector2(300, 50);
        menu.uiText = Label("DocumentName", entry.transform, "");
        Node("DocumentEntries", documentList.transform).AddComponent<DisplayDocuments>().prefab = menu;
        // Every Switch lands at (0, -200) inside its parent, so this button sits at the same spot
        // on the start screen as IntroClose and ResultsBack do on their panels.
        Switch("DocumentsButton", startScreen.transform, "Les documents", documentList, startScreen);
    }

    static GameObject Node(string name, Transform parent)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, Color color, float width, float height, float x, float y)
    {
        Image image = Node(name, parent).AddComponent<Image>();
        image.color = color;
        image.rectTransform.sizeDelta = new Vector2(width, height);
        image.rectTransform.anchoredPosition = new Vector2(x, y);
        return image;
    }

    /// <summary>
    /// A hidden panel is at alpha 0 and takes no clicks.
    /// </summary>
    static T Panel<T>(string name, Transform parent, bool shown) where T : Displayable, new()
    {
        GameObject go = Node(name, parent);
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        // The alpha, the raycast blocking and the visible flag are set together. A shown panel
        // gets the state that FadeIn leads to, and a hidden one gets the state that Hide leaves.
        group.alpha = shown ? 1f : 0f;
        group.blocksRaycasts = shown;
        // The CanvasGroup is added before the Displayable, so the first call to
        // Displayable.CanvasGroup finds it on the object.
        T panel = go.AddComponent<T>();
        panel.visible = shown;
        return panel;
    }

    /// <summary>
    /// A white image with its label as a child, the look of every button.
    /// </summary>
    static GameObject Labelled(string name, Transform parent, string label, float width, float x, float y)
    {
        // Every button is 60 units high; only its width and position vary.
        Image image = Picture(name, parent, Color.white, width, 60, x, y);
        Label(name + "Label", image.transform, label);
        return image.gameObject;
    }

    static Button ButtonTo(string name, Transform parent, string label, float x, float y, params UnityAction[] calls)
    {
        Button button = Labelled(name, parent, label, 200, x, y).AddComponent<Button>();
        // The listeners are added in argument order, which is also the order in which one click
        // calls them.
        foreach (UnityAction call in calls)
            button.onClick.AddListener(call);
        return button;
    }

    static void Switch(string name, Transform parent, string label, Displayable show, Displayable hide)
    {
        DisplayButton button = Labelled(name, parent, label, 200, 0, -200).AddComponent<DisplayButton>();
        button.showTarget = show;
        button.hideTarget = hide;
    }

    static void ModeButton(string name, Transform parent, Mode mode, string title, string description)
    {
        // The y position is 100 - 80 times the mode's number, so TrueFalse sits at 100,
        // FirstEvidence at 20 and MultipleEvidences at -60.
        SelectModeButton button = Labelled(name, parent, title, 300, 0, 100 - 80 * (int)mode).AddComponent<SelectModeButton>();
        button.mode = mode;
        button.title = title;
        button.description = description;
    }

    static DisplayGrid Grid(string name, Transform parent, GameObject gridPart)
    {
        DisplayGrid grid = Node(name, parent).AddComponent<DisplayGrid>();
        grid.parent = grid.transform;
        grid.fakeCheck_Prefab = gridPart;
        return grid;
    }
}
