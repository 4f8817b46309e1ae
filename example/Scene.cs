// The start's scene: the engine's part for the scripts in src/. It builds in code the objects that a
// Unity scene would hold, named after the fields that point at them and wired as the scripts need,
// and it taps, holds, types and shows them as the host. Blank objects stand in for the art.
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code and drives it as the host: most input methods find their target by
/// path, act on it, then run one frame so the behaviours see the change. The holds table is filled
/// by Build and read by Click and Hold.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Pointer down and pointer up of the buttons that act while held.
    /// </summary>
    static Dictionary<GameObject, UnityAction[]> holds = new Dictionary<GameObject, UnityAction[]>();

    /// <summary>
    /// Builds the app on an Android phone; prefsFile null keeps the prefs in memory.
    /// </summary>
    public static void Build(string prefsFile)
    {
        // Reset empties the engine's object lists and reloads the prefs, so a second Build starts
        // from nothing; holds is cleared because its keys belong to the old objects.
        Engine.Reset(prefsFile);
        holds.Clear();
        Application.platform = RuntimePlatform.Android;
        // These plugin events are static, so handlers left from an earlier build would otherwise
        // fire again.
        StoreEvents.OnGoodBalanceChanged = null;
        StoreEvents.OnSoomlaStoreInitialized = null;
        // With no fill, every interstitial load fails until a test sets GoogleMobileAd.fill.
        GoogleMobileAd.fill = GoogleMobileAd.IsInited = GoogleMobileAd.IsInterstitialReady = false;
        GoogleMobileAd.OnInterstitialLoaded = GoogleMobileAd.OnInterstitialFailedLoading = GoogleMobileAd.OnInterstitialClosed = null;

        new GameObject("camera").AddComponent<Camera>();
        // Start runs in this order: the store and the Java plugin, then CalibrationTutorial (its
        // Instance) before CamerasControler's first check of the buttons.
        GameObject app = new GameObject("app");
        app.AddComponent<InAppManager>();
        app.AddComponent<AndroidButtonsType>();
        CalibrationTutorial tutorial = app.AddComponent<CalibrationTutorial>();
        TutorialAnimationsControler animations = app.AddComponent<TutorialAnimationsControler>();
        SecondButton second = app.AddComponent<SecondButton>();
        Settings settings = app.AddComponent<Settings>();
        SaveManager save = app.AddComponent<SaveManager>();
        Clipboard clipboard = app.AddComponent<Clipboard>();
        app.AddComponent<AccelerometerQueue>();
        app.AddComponent<PhoneOrientation>();
        AddsControler adds = app.AddComponent<AddsControler>();
        CamerasControler cameras = app.AddComponent<CamerasControler>();
        app.AddComponent<Reseter>();
        cameras.isAndroid = true;

        // A null parent makes canvas a root, so Find and Show reach everything under it.
        GameObject canvas = Obj("canvas", null);
        // Each linear level's tube lies along the axis whose tilt it reads.
        Level horizontal = Add<Level>("level1", canvas, -6, 0);
        horizontal.myVector = Vector3.up;
        Tube(horizontal, 1);
        Level vertical = Add<Level>("level2", canvas, 0, -3);
        vertical.myVector = Vector3.right;
        Tube(vertical, 0);
        LevelRound round = Add<LevelRound>("level3", canvas, 3, 1);
        round.myVector = new Vector3(0, 0, 1);
        // The round level gets the same degrees label as the linear levels; its bubble gets a
        // Rigidbody2D but no tube and no drag, unlike the ones Tube builds.
        round.degrees = Degrees(round.gameObject);
        round.components = new Transform[] { Obj("mark1", round.gameObject).transform, Obj("mark2", round.gameObject).transform };
        ArrowDirection arrow = Add<ArrowDirection>("arrow", round.gameObject);
        BubbleRound bubble = Add<BubbleRound>("bubbleRound", round.gameObject);
        bubble.gameObject.AddComponent<Rigidbody2D>();
        bubble.sprite = Obj("sprite", bubble.gameObject).transform;
        bubble.antiForce = -3;
        bubble.constAntiForce = -20;
        bubble.fMax = 1;
        bubble.resist = -20;
        BordSetter bord = Add<BordSetter>("bordSetter", canvas);
        bord.xl = -8.89f;
        bord.xr = 8.89f;
        // Each side marker sits at plus or minus 8.4, a little inside the plus or minus 8.89 given
        // as xl and xr.
        bord.leftSide = Obj("leftSide", bord.gameObject, -8.4f).transform;
        bord.rightSide = Obj("rightSide", bord.gameObject, 8.4f).transform;

        GameObject chooseBut = Obj("chooseBut", canvas);
        // The today button lives inside chooseBut, so switching chooseBut on or off switches it
        // too.
        Btn("today", chooseBut, cameras.today);
        cameras.chooseBut = chooseBut;
        cameras.foreverBut = Btn("foreverBut", canvas, cameras.forever).gameObject;
        cameras.restoreBut = Btn("restoreBut", canvas, cameras.restore).gameObject;
        cameras.calibrationBut = Btn("calibrationBut", canvas, cameras.calibration).gameObject;
        // The calibration button starts inactive, so Click on it reports it as not active until a
        // behaviour turns it on.
        cameras.calibrationBut.SetActive(false);
        // The same button is handed to settings further down; its click goes to the tutorial.
        Button secondBut = Btn("secondBut", canvas, tutorial.onSecondChange);
        second.number = new RectTransform[] { Rect(Label("number1", secondBut.gameObject, "1")), Rect(Label("number2", secondBut.gameObject, "2")) };
        // Four side labels, side0 to side3, each a child of secondBut beside the two number
        // labels.
        second.sides = new RectTransform[4];
        for (int i = 0; i < 4; i++)
            second.sides[i] = Rect(Label("side" + i, secondBut.gameObject, "side " + i));
        Btn("openSavePanel", canvas, cameras.openSavePanel);
        Btn("openClipBoard", canvas, cameras.openClipBoard);
        CanvasFitter fitter = Btn("openSettings", canvas, cameras.openSettings).gameObject.AddComponent<CanvasFitter>();
        fitter.xScale = 0.9f;
        cameras.exitButton = Btn("exitButton", canvas, cameras.onExitButton).gameObject;
        Btn("Rate", canvas, cameras.Rate);
        Btn("ShareG", canvas, cameras.ShareG);
        Btn("ShareF", canvas, cameras.ShareF);
        Btn("ShareT", canvas, cameras.ShareT);
        cameras.Alert = Add<Animation>("Alert", canvas);
        adds.alerts = new Animation[] { Add<Animation>("loadingAlert", canvas) };

        // The calibration pack.
        GameObject pack = Obj("pack", canvas);
        cameras.pack = pack;
        InstructionDisplayer instruction = Add<InstructionDisplayer>("instructionText", pack);
        instruction.texts = new Text[] { instruction.gameObject.AddComponent<Text>() };
        instruction.anim = instruction.gameObject.AddComponent<Animation>();
        instruction.gameObject.AddComponent<LetterSpacing>().spacing = 10;
        tutorial.instructionText = instruction;
        tutorial.axisText = new TextSetter[3];
        for (int i = 0; i < 3; i++)
        {
            TextSetter axis = Add<TextSetter>("axisText" + i, pack);
            axis.anim = axis.gameObject.AddComponent<Animation>();
            axis.text = new Text[] { axis.gameObject.AddComponent<Text>() };
            tutorial.axisText[i] = axis;
        }
        TutorialButton button = Add<TutorialButton>("button", pack);
        // The Button and Animation sit on the TutorialButton's own object, so a Click on "button"
        // finds the Button there.
        button.button = button.gameObject.AddComponent<Button>();
        button.buttonAnim = button.gameObject.AddComponent<Animation>();
        button.buttonTexts = new Text[] { Label("buttonText", button.gameObject, "") };
        button.horizontalLevel = horizontal;
        button.verticalLevel = vertical;
        button.calculatingColor = new Color(1, 0.8f, 0, 1);
        button.calculatedColor = new Color(0, 1, 0, 1);
        button.bufforAnim = Add<Animation>("buffor", pack);
        button.label = Rect(Add<Image>("label", button.bufforAnim.gameObject));
        button.bufforTexts = new Text[] { Label("bufforText", button.bufforAnim.gameObject, "") };
        // A click runs buttonPressed first and then tutorial.buttonNext, in the order the
        // listeners were added.
        button.button.onClick.AddListener(button.buttonPressed);
        button.button.onClick.AddListener(tutorial.buttonNext);
        tutorial.button = button;
        tutorial.animations = animations;
        animations.phone = Obj("phone", pack).transform;
        animations.phoneAnim = animations.phone.gameObject.AddComponent<Animation>();
        animations.arrowAnim = Add<Animation>("arrows", pack);
        animations.arrows = animations.arrowAnim.transform;
        ColorUIAnimation arrowText = Add<ColorUIAnimation>("arrowText", animations.arrows.gameObject);
        arrowText.t = arrowText.gameObject.AddComponent<Text>();
        arrowText.c = arrowText.t.color;
        // Five arrow angles: none, then 270, 180 and 90 degrees about z, then none again.
        animations.angleArrows = new Vector3[] { Vector3.zero, new Vector3(0, 0, 270), new Vector3(0, 0, 180), new Vector3(0, 0, 90), Vector3.zero };
        animations.fadesAnim = new Animation[4];
        for (int i = 0; i < 4; i++)
        {
            ColorImageAnimation fade = Add<ColorImageAnimation>("fade" + i, pack);
            fade.i = fade.gameObject.AddComponent<Image>();
            fade.c = fade.i.color;
            animations.fadesAnim[i] = fade.gameObject.AddComponent<Animation>();
        }
        tutorial.Alert = Add<Animation>("alert", pack);
        Image alertImage = Add<Image>("alertImage", tutorial.Alert.gameObject);
        Text alertText = Label("alertText", tutorial.Alert.gameObject, "");
        // Both start disabled; Show prints a Text only while it is enabled, so the alert's text
        // stays hidden until a behaviour enables it.
        alertImage.enabled = alertText.enabled = false;
        tutorial.alertText = Rect(alertText);
        tutorial.alertContain = new GameObject[] { alertImage.gameObject, alertText.gameObject };
        Btn("back", pack, cameras.back);
        // A second reset lives under calibrationCenter; "pack/reset" or "calibrationCenter/reset"
        // picks one, while a bare "reset" gives whichever active match Find meets first.
        Btn("reset", pack, tutorial.reset);

        // The saving panel, the list of saved readings and its paper.
        GameObject savePack = Obj("savePack", canvas);
        cameras.savePack = savePack;
        // save.paper is the live sheet on the saving panel; the clipboard's paperPrefab below is a
        // second sheet built the same way.
        save.paper = Paper("paper", savePack);
        save.inputField = Add<InputField>("inputField", savePack);
        save.level1 = horizontal;
        save.level2 = vertical;
        save.level3 = round;
        save.arrow = arrow;
        Btn("acceptSave", savePack, cameras.acceptSave);
        Btn("cancelSaving", savePack, cameras.cancelSaving);
        GameObject list = Obj("clipboard", canvas);
        cameras.clipboard = list;
        clipboard.scroll = Add<Scrollbar>("scroll", list);
        clipboard.scroll.value = 1;
        clipboard.content = Rect(Obj("content", list).transform);
        clipboard.container = Obj("container", clipboard.content.gameObject).transform;
        // Built with no parent and marked as a prefab, this paper is left out of Roots, so Find
        // and Show skip it and a bare "paper" finds only the saving panel's sheet.
        clipboard.paperPrefab = Engine.Prefab(Paper("paper", null).gameObject);
        Btn("closeClipboard", list, cameras.closeClipboard);
        Btn("trashBut", list, save.trashBut);
        // The yes and no buttons share a group inside list that starts inactive on its own.
        save.buttons = Obj("buttons", list);
        Btn("yesBut", save.buttons, save.yesBut);
        Btn("noBut", save.buttons, save.noBut);

        // Settings.
        GameObject settingsPanel = Obj("settings", canvas);
        cameras.settings = settingsPanel;
        settings.slider = Add<Slider>("slider", settingsPanel);
        // The lambda drops the slider's float, so onCalcChange is called with no value.
        settings.slider.onValueChanged.AddListener(value => settings.onCalcChange());
        settings.calcText = new Text[] { Label("calcText", settingsPanel, "") };
        settings.secondBut = secondBut;
        Toggle toggle = Add<Toggle>("toggle", settingsPanel);
        // The toggle's new bool goes straight to settings.onSecondChange; Click sets isOn to its
        // opposite.
        toggle.onValueChanged.AddListener(settings.onSecondChange);
        settings.secondAnim = toggle.gameObject.AddComponent<ToggleAnimations>();
        settings.secondAnim.anim = toggle.gameObject.AddComponent<Animation>();
        settings.secondAnim.toggle = Rect(Obj("knob", toggle.gameObject).transform);
        settings.secondAnim.cia = Add<ColorImageAnimation>("toggleFader", toggle.gameObject);
        // One Image serves as both cia.i and the fader, so a colour set through either shows on
        // the same image; it starts white and fully transparent.
        settings.secondAnim.cia.i = settings.secondAnim.fader = settings.secondAnim.cia.gameObject.AddComponent<Image>();
        settings.secondAnim.cia.c = settings.secondAnim.fader.color = new Color(1, 1, 1, 0);
        Btn("closeSettings", settingsPanel, cameras.closeSettings);

        // The app's own ad, shown when no ad network's ad loads.
        GameObject adCanvas = Obj("adCanvas", canvas);
        cameras.adCanvas = adCanvas;
        cameras.button = adCanvas.AddComponent<MyAdExitButton>();
        // This exitButton shares its name with the canvas one; a bare "exitButton" keeps the
        // canvas button, met first, and "adCanvas/exitButton" names this one.
        cameras.button.exitButton = Btn("exitButton", adCanvas, cameras.closeAd);
        cameras.button.exitImg = Add<Image>("exitImg", cameras.button.exitButton.gameObject);
        cameras.button.countTxt = new Text[] { Label("countTxt", cameras.button.exitButton.gameObject, "") };

        cameras.fader = Add<Image>("fader", canvas);
        cameras.fader.color = new Color(0, 0, 0, 0);
        // These panels are switched off only after all their children are wired; since nothing
        // runs during building, their behaviours first wake when a behaviour activates them.
        foreach (GameObject off in new GameObject[] { pack, savePack, list, save.buttons, settingsPanel, adCanvas, cameras.fader.gameObject })
            off.SetActive(false);

        // The manual calibration, held on plus and minus a button an axis.
        CalibrationCenter center = Add<CalibrationCenter>("calibrationCenter", canvas);
        center.a = 0.05f;
        center.phone = Obj("phone", center.gameObject).transform;
        center.text = new Text[3];
        center.arrows = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // A fresh copy each pass: the lambdas below capture axis, and capturing i would leave
            // them all seeing 3 once the loop ends.
            int axis = i;
            // The groups are named x, y and z, so a button is reached as "y/onDownPlus".
            GameObject group = Obj("xyz".Substring(i, 1), center.gameObject);
            center.text[i] = Label("text", group, "");
            center.arrows[i] = Obj("arrows", group).transform;
            // holds maps each button's object to its down and up actions, which Click runs back to
            // back and Hold runs with frames between.
            holds[Btn("onDownPlus", group, null).gameObject] = new UnityAction[] { () => center.onDownPlus(axis), () => center.onUp(axis) };
            holds[Btn("onDownMinus", group, null).gameObject] = new UnityAction[] { () => center.onDownMinus(axis), () => center.onUp(axis) };
        }
        Btn("reset", center.gameObject, center.reset);
        Btn("tutorial", center.gameObject, center.tutorial);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the local values, so x and y are relative to
    /// the parent; z is always 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    static RectTransform Rect(Component c)
    {
        // A cast, not a lookup: it succeeds only where the component's transform is a
        // RectTransform.
        return (RectTransform)c.transform;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button b = Add<Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static TextMesh Degrees(GameObject level)
    {
        // The label sits 0.6 above the level's origin; TextLayer puts it on layer "Text" at order
        // 2, with a Renderer added beside the TextMesh.
        TextMesh degrees = Add<TextMesh>("degrees", level, 0, 0.6f);
        degrees.gameObject.AddComponent<Renderer>();
        TextLayer layer = degrees.gameObject.AddComponent<TextLayer>();
        layer.layer = "Text";
        layer.order = 2;
        return degrees;
    }

    /// <summary>
    /// A linear level with its bubble, kept in its tube along axis by a stiff spring across it.
    /// </summary>
    static void Tube(Level level, int axis)
    {
        level.degrees = Degrees(level.gameObject);
        BubbleSquare bubble = Add<BubbleSquare>("bubbleSquare", level.gameObject);
        // The bubble has no damping of its own: its body's drag, about critical for the spring
        // along the tube, brings it to rest.
        bubble.gameObject.AddComponent<Rigidbody2D>().drag = 3.5f;
        bubble.fMax = 1;
        // The large value lies across the tube: level1 uses axis 1 and gets (-30, -3), strong on x
        // and weak along y; level2 uses axis 0 and gets the mirror.
        bubble.antiForce = axis == 0 ? new Vector2(-3, -30) : new Vector2(-30, -3);
        bubble.constAntiForce = axis == 0 ? new Vector2(-3, -30) : new Vector2(-30, -3);
        ShaderRectCutting tube = Add<ShaderRectCutting>("tube", level.gameObject);
        // The tube reads the bubble's SpriteRenderer, which is added to the bubble's object, not
        // the tube's.
        tube.bubble = bubble.gameObject.AddComponent<SpriteRenderer>();
        tube.axis = axis;
        tube.border = 1.5f;
        tube.fader = 1.8f;
        tube.r = 0.5f;
    }

    /// <summary>
    /// Builds the saving panel's sheet and the clipboard's prefab alike; date and time hang under
    /// dateRect, 20 below the paper's origin.
    /// </summary>
    static PiecePaper Paper(string name, GameObject parent)
    {
        PiecePaper paper = Add<PiecePaper>(name, parent);
        GameObject go = paper.gameObject;
        paper.var1 = Label("var1", go, "");
        paper.var2 = Label("var2", go, "");
        paper.var3 = Label("var3", go, "");
        paper.bubble1 = Rect(Add<Image>("bubble1", go));
        paper.bubble2 = Rect(Add<Image>("bubble2", go));
        paper.circle = Rect(Add<Image>("circle", go));
        paper.dateRect = Obj("dateRect", go, 0, -20).transform;
        paper.date = Label("date", paper.dateRect.gameObject, "");
        paper.time = Label("time", paper.dateRect.gameObject, "");
        paper.text = Label("text", go, "");
        return paper;
    }

    public static void Frame()
    {
        // One frame of 1/60 s of game time; while the app is paused, Engine.Frame returns at once
        // and nothing moves.
        Engine.Frame(1f / 60);
    }

    /// <summary>
    /// Runs the frames of the given seconds of game time, or until the app quits.
    /// </summary>
    public static void Wait(float seconds)
    {
        // The frame count is rounded: 0.5 s gives 30 frames, 0.01 s gives round(0.6) = 1, and
        // 0.005 s gives round(0.3) = 0; zero or negative seconds run none.
        for (int i = 0; i < Math.Round(seconds * 60) && !Engine.quit; i++)
            Frame();
    }

    /// <summary>
    /// The active object at path (name, or parent/child), else the first inactive one, else null.
    /// </summary>
    public static GameObject Find(string path)
    {
        GameObject found = null;
        // Every root is searched, and the best match so far is carried from one root to the next.
        foreach (GameObject root in Engine.Roots())
            found = Find(root, path.Split('/'), found);
        return found;
    }

    static GameObject Find(GameObject go, string[] path, GameObject found)
    {
        Transform t = go.transform;
        int i = path.Length - 1;
        // Matches the path from its end upward: go must carry the last name, its parent the one
        // before, and so on. Ancestors above the path are not checked, so "x/text" matches a text
        // under any x at any depth; a path longer than the chain stops at the root with i still at
        // least 0.
        while (i >= 0 && t != null && t.gameObject.name == path[i])
        {
            i--;
            t = t.parent;
        }
        // The first match found is kept unless it is inactive and this one is active; two active
        // matches keep the one met first, in root and child order.
        if (i < 0 && (found == null || !found.activeInHierarchy && go.activeInHierarchy))
            found = go;
        foreach (Transform child in go.transform)
            found = Find(child.gameObject, path, found);
        return found;
    }

    /// <summary>
    /// The control at path if it can be used now; else says why not and gives null.
    /// </summary>
    static T Control<T>(string path) where T : Selectable
    {
        GameObject go = Find(path);
        // T may be Selectable itself, so Button, Toggle, Slider and the others all qualify.
        T control = go == null ? null : go.GetComponent<T>();
        if (control == null)
            Console.WriteLine("no " + typeof(T).Name + " named " + path);
        else if (!go.activeInHierarchy || !control.interactable)
            Console.WriteLine(path + " is " + (go.activeInHierarchy ? "not interactable" : "not active") + ": nothing happens");
        else
            return control;
        return null;
    }

    /// <summary>
    /// Taps a button or a toggle, else an OnGUI button with that label, then runs a frame.
    /// </summary>
    public static void Click(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            // No object has this name, so it is taken as the label of an OnGUI button; a
            // GUI.Button drawing that label in this frame takes it, otherwise guiTap stays set.
            Engine.guiTap = path;
            Frame();
            if (Engine.guiTap != null)
                Console.WriteLine("nothing named " + path + " to tap");
            // Cleared either way, so a missed tap does not linger into later frames.
            Engine.guiTap = null;
            return;
        }
        // Control prints why an inactive or non-interactable target is refused and gives null, so
        // none of the branches below act, but the frame still runs.
        Selectable control = Control<Selectable>(path);
        if (holds.ContainsKey(go) && control != null)
        {
            // A click on a held button is a tap: down and straight away up, in the same step.
            Safely(holds[go][0]);
            Safely(holds[go][1]);
        }
        else if (control is Toggle)
            Safely(() => ((Toggle)control).isOn = !((Toggle)control).isOn);
        else if (control is Button)
            Safely(((Button)control).onClick.Invoke);
        Frame();
    }

    /// <summary>
    /// Pointer down, the frames of the given seconds, pointer up.
    /// </summary>
    public static void Hold(string path, float seconds)
    {
        Selectable control = Control<Selectable>(path);
        if (control == null)
            return;
        if (!holds.ContainsKey(control.gameObject))
        {
            Console.WriteLine(path + " does nothing while held");
            return;
        }
        // Down, then Wait's frames with the button held, then up and one more frame: "hold
        // x/onDownPlus 1" runs 60 frames held and a 61st after the release.
        Safely(holds[control.gameObject][0]);
        Wait(seconds);
        Safely(holds[control.gameObject][1]);
        Frame();
    }

    public static void Type(string path, string text)
    {
        // Sets the text without any typing events; a frame runs even when the field cannot be
        // used.
        InputField field = Control<InputField>(path);
        if (field != null)
            field.text = text;
        Frame();
    }

    public static void Slide(string path, float value)
    {
        Slider slider = Control<Slider>(path);
        // Wrapped in Safely, so an exception from the change is logged rather than ending the
        // command.
        if (slider != null)
            Safely(() => slider.value = value);
        Frame();
    }

    public static void Scroll(string path, float value)
    {
        Scrollbar bar = Control<Scrollbar>(path);
        if (bar != null)
            bar.value = value;
        Frame();
    }

    /// <summary>
    /// The phone's back key, down for one frame.
    /// </summary>
    public static void Back()
    {
        // Engine.Frame clears keysDown at its end, so Escape reads as down for exactly this one
        // frame.
        Engine.keysDown.Add(KeyCode.Escape);
        Frame();
    }

    static void Safely(UnityAction action)
    {
        try
        {
            // An exception from a listener is logged through Debug.LogException, and the command
            // carries on to its frame instead of reaching the host loop, which catches only
            // reading errors.
            action();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Prints each active object under its parent with its text and, where set, its position,
    /// z rotation and scale.
    /// </summary>
    public static void Show()
    {
        // Roots leaves out the prefab paper, so it is never printed.
        foreach (GameObject root in Engine.Roots())
            Show(root, "");
    }

    static void Show(GameObject go, string indent)
    {
        // An inactive object hides its whole subtree.
        if (!go.activeInHierarchy)
            return;
        Transform t = go.transform;
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        TextMesh mesh = go.GetComponent<TextMesh>();
        InputField field = go.GetComponent<InputField>();
        // One text is shown and the first match wins: an enabled Text, else a TextMesh, else an
        // InputField. A disabled Text falls through to the others, so the hidden alert text prints
        // nothing.
        string shown = text != null && text.enabled ? text.text : mesh != null ? mesh.text : field != null ? field.text : "";
        if (shown != "")
            line += " \"" + shown.Replace("\n", " / ") + "\"";
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
            line += " value " + slider.value.ToString("F2");
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
            line += toggle.isOn ? " on" : " off";
        Selectable control = go.GetComponent<Selectable>();
        if (control != null && !control.interactable)
            line += " (not interactable)";
        if (t.localPosition != Vector3.zero)
            line += " at " + t.localPosition;
        Vector3 anchored = ((RectTransform)t).anchoredPosition;
        if (anchored != Vector3.zero)
            line += " anchored " + anchored;
        // eulerAngles is the world rotation, so a parent's turn shows on its children too; one
        // decimal is printed.
        if (t.eulerAngles.z != 0)
            line += " rotation " + t.eulerAngles.z.ToString("F1");
        if (t.localScale != Vector3.one)
            line += " scale " + t.localScale;
        Animation anim = go.GetComponent<Animation>();
        // Only the last entry of played is printed.
        if (anim != null && anim.played.Count > 0)
            line += " played " + anim.played[anim.played.Count - 1];
        Console.WriteLine(line);
        // Children print two spaces deeper than their parent, in child order.
        foreach (Transform child in t)
            Show(child.gameObject, indent + "  ");
    }
}
