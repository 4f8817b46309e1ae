/*
 * Runs each job of the app from start to finish through the App helpers. Every test starts the
 * scene, drives it with taps, tilts, holds and waits, and then reads texts, transforms, animations
 * and stored prefs. All tests share the static scene, the engine clock and the in-memory prefs.
 * They therefore run one at a time, and a test that changes a global such as Screen.width puts it
 * back before it ends.
 */
using System;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test a job of the app, run as the start runs it.
/// </summary>
public class JobTests
{
    [Fact]
    public void TiltingChangesTheLevelsTheArrowAndTheFace()
    {
        App.Start();
        App.Tilt(0, 0, -1, 0.2f);
        Assert.Equal(4, PhoneOrientation.curOrientation);
        // A tilt of 0.2 g on x against 0.98 g down gives atan(0.2 / 0.98) ≈ 11.5°, the reading
        // expected on the second and third levels. The first level is expected to stay at 0.0°,
        // and the arrow's z must equal 270 to one decimal place.
        App.Tilt(-0.2f, 0, -0.98f);
        Assert.Equal("0.0°", App.Get<TextMesh>("level1/degrees").text);
        Assert.Equal("11.5°", App.Get<TextMesh>("level2/degrees").text);
        Assert.Equal("11.5°", App.Get<TextMesh>("level3/degrees").text);
        Assert.Equal(270, Scene.Find("arrow").transform.eulerAngles.z, 1);
        // A queue's first frame with no event from the sensor keeps the last readings.
        Vector3 read = AccelerometerQueue.curAccVec;
        // A fresh queue has its non-public Start and Update invoked by reflection while the event
        // array is empty. The shared static reading must come through that first frame unchanged.
        AccelerometerQueue queue = new GameObject("queue").AddComponent<AccelerometerQueue>();
        Input.accelerationEvents = new AccelerationEvent[0];
        foreach (string message in new string[] { "Start", "Update" })
            typeof(AccelerometerQueue).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(queue, null);
        Assert.Equal(read, AccelerometerQueue.curAccVec);
    }

    [Fact]
    public void BubblesMoveAgainstTheTiltStretchAndSpringBack()
    {
        App.Start();
        // Both bubbles are read from their local positions, so the expected signs are relative to
        // their own level.
        Transform round = Scene.Find("bubbleRound").transform;
        Transform square = Scene.Find("level2/bubbleSquare").transform;
        // Half a g on x for two seconds must push both bubbles past -0.1 on x, opposite the tilt.
        App.Tilt(0.5f, 0, -0.87f, 2);
        Assert.True(round.localPosition.x < -0.1f && square.localPosition.x < -0.1f);
        // Half a second later the square bubble has moved by no more than 0.01, so it has settled
        // rather than still sliding.
        float settled = square.localPosition.x;
        Scene.Wait(0.5f);
        Assert.Equal(settled, square.localPosition.x, 0.01f);
        Assert.True(round.localScale.x > 1.05f);
        // The tube material takes a fixed _lB and an _lP that follows the bubble's world x. For
        // example, at x = -2.0 the expected _lP is 0.5 - (-0.2) = 0.7.
        Material tube = square.GetComponent<SpriteRenderer>().material;
        Assert.Equal(-1.5f, tube.GetFloat("_lB"));
        Assert.Equal(0.5f - (square.position.x + 1.8f), tube.GetFloat("_lP"), 4);
        // After two seconds flat, the round bubble must have come more than halfway back, and its
        // scale must be 1 again at two decimals.
        float tilted = round.localPosition.magnitude;
        App.Tilt(0, 0, -1, 2);
        Assert.True(round.localPosition.magnitude < tilted / 2);
        Assert.Equal(1, round.localScale.x, 2);
    }

    [Fact]
    public void SidesAndButtonsFitTheScreen()
    {
        // A 2340-wide screen is set here, and the finally puts back 1920 because the width is
        // shared with every later test.
        Screen.width = 2340;
        try
        {
            App.Start();
            // 10.8333 and 8.89 equal 5 × 2340 / 1080 and 5 × 1920 / 1080 to their shown places.
            // The left side is therefore expected about 1.94 further left than -8.4. The settings
            // button is expected at 1024 × 2340 / 1080 × 0.45 ≈ 998.4.
            Assert.Equal(-8.4f - (10.8333f - 8.89f), Scene.Find("leftSide").transform.position.x, 3);
            Assert.Equal(1024f * 2340 / 1080 * 0.5f * 0.9f, ((RectTransform)Scene.Find("openSettings").transform).anchoredPosition.x, 2);
        }
        finally
        {
            Screen.width = 1920;
        }
        Assert.Equal("Text", App.Get<Renderer>("level1/degrees").sortingLayerName);
        // Opening calibration as a buyer starts both fades at alpha 0. Both animations' target is
        // then set to green and one frame is run; red reaching 0 shows that a frame copies the
        // target colour into the graphic.
        App.Buy();
        App.Open("calibrationBut");
        Assert.Equal(0, App.Get<Image>("fade0").color.a);
        Assert.Equal(0, App.Get<Text>("arrowText").color.a);
        App.Get<ColorImageAnimation>("fade0").c = App.Get<ColorUIAnimation>("arrowText").c = new Color(0, 1, 0, 1);
        Scene.Frame();
        Assert.Equal(0, App.Get<Image>("fade0").color.r);
        Assert.Equal(0, App.Get<Text>("arrowText").color.r);
    }

    [Fact]
    public void PanelsOpenBehindTheFaderAndBackClosesThenQuits()
    {
        App.Start();
        // The fader appears at once, and the panel only after 0.5 s, when the fader is hidden
        // again.
        Scene.Click("openSettings");
        Assert.True(App.Shown("fader"));
        Assert.False(App.Shown("settings"));
        Scene.Wait(0.5f);
        Assert.True(App.Shown("settings"));
        Assert.False(App.Shown("fader"));
        // The first Back has the panel gone within 1.1 s. A second Back at the top level does not
        // quit, while exitButton does, and Alert has played exactly one clip by then.
        Scene.Back();
        Scene.Wait(1.1f);
        Assert.False(App.Shown("settings"));
        Scene.Back();
        Assert.False(Engine.quit);
        Scene.Click("exitButton");
        Assert.True(Engine.quit);
        Assert.Single(App.Get<Animation>("Alert").played);
    }

    [Fact]
    public void ForeverBuysGoodZeroAndABalanceChangeMakesPremium()
    {
        App.Start();
        // App.Output captures the console, where the purchase and restore buttons report their
        // failures. Only App.Buy, which gives good 0, swaps chooseBut for the premium buttons.
        string said = App.Output(() =>
        {
            Scene.Click("foreverBut");
            Scene.Click("restoreBut");
        });
        Assert.Contains("not paid", said);
        Assert.Contains("nothing bought", said);
        Assert.True(App.Shown("chooseBut"));
        App.Buy();
        Assert.False(App.Shown("chooseBut"));
        Assert.True(App.Shown("calibrationBut"));
        Assert.False(App.Shown("foreverBut"));
    }

    [Fact]
    public void TodayAfterAFailedLoadShowsTheAppsOwnAdAndClosingItGivesADay()
    {
        App.Start();
        // Half a second in, no ad is loaded, so today plays loadingAlert once. Two seconds later
        // today opens the app's own ad, with a count of 5 and a disabled exit that becomes usable
        // after five seconds. Closing the ad grants a day: calibrationBut shows, while foreverBut
        // stays because nothing was bought.
        Scene.Wait(0.5f);
        Scene.Click("today");
        Assert.Single(App.Get<Animation>("loadingAlert").played);
        Scene.Wait(2);
        App.Open("today");
        Assert.Equal("5", App.Get<Text>("countTxt").text);
        Assert.False(App.Get<Button>("adCanvas/exitButton").interactable);
        Scene.Wait(5);
        App.Open("adCanvas/exitButton");
        Assert.False(App.Shown("adCanvas"));
        Assert.True(App.Shown("calibrationBut"));
        Assert.False(App.Shown("chooseBut"));
        Assert.True(App.Shown("foreverBut"));
    }

    [Fact]
    public void GuidedCalibrationSavesTheAnglesAndCorrectsTheReadings()
    {
        App.Start();
        // The expected values agree with half the sum of the flat and turned readings. For x,
        // (0.02 + 0) / 2 = 0.01; for y, (0.03 - 0.01) / 2 = 0.01. asin(0.01) ≈ 0.573°, stored as
        // anglePrefsx and shown as 0.6°. The third axis's 1.1° matches asin(0.02) ≈ 1.15°.
        App.Calibrate(new Vector3(0.02f, -0.999f, 0.03f), new Vector3(0.02f, 0.999f, 0.03f));
        Assert.StartsWith("CONGRATULATIONS", App.Get<Text>("instructionText").text);
        Assert.Equal("0.6°", App.Get<Text>("axisText0").text);
        Assert.Equal("0.6°", App.Get<Text>("axisText1").text);
        Assert.Equal("1.1°", App.Get<Text>("axisText2").text);
        Assert.Equal(2, CalibrationTutorial.Instance.getSavedSide());
        Assert.Equal(0.573f, PlayerPrefs.GetFloat("anglePrefsx"), 3);
        // Held at exactly the sensor's lean, both corrected levels must read zero to one decimal.
        App.Tilt(0.01f, 0.01f, -0.9999f);
        Assert.Equal(0, App.Get<Level>("level1").getVar(true), 1);
        Assert.Equal(0, App.Get<Level>("level2").getVar(true), 1);
    }

    [Fact]
    public void TheSecondSlotSwitchesTheCalibrationAndShowsIt()
    {
        // Slot two's angle and side are seeded before the first frame. The settings toggle turns
        // the second slot on, so secondBut can switch slots. Switching shows number2 and side1 and
        // loads x = 2; switching back loads slot one's x of 0.
        App.Start(() =>
        {
            PlayerPrefs.SetFloat("anglePrefsx2", 2);
            PlayerPrefs.SetInt("sideKey2", 1);
        });
        App.Buy();
        App.Open("openSettings");
        Scene.Click("toggle");
        App.Open("closeSettings");
        Scene.Click("secondBut");
        Assert.Equal(2, CalibrationTutorial.Instance.getCalibNumber());
        Assert.Equal(2, CalibrationTutorial.calibrationAngle.x);
        Assert.True(App.Shown("number2") && App.Shown("side1"));
        Assert.False(App.Shown("number1") || App.Shown("side0"));
        Scene.Click("secondBut");
        Assert.Equal(1, CalibrationTutorial.Instance.getCalibNumber());
        Assert.Equal(0, CalibrationTutorial.calibrationAngle.x);
    }

    [Fact]
    public void TheAveragingSliderSetsTheWindowAndKeepsIt()
    {
        App.Start();
        App.Open("openSettings");
        // The default window reads 0.40. Sliding to 1 updates the label, Settings and the pref,
        // whose key starts with a space exactly as written.
        Assert.Equal("0.40", App.Get<Text>("calcText").text);
        Scene.Slide("slider", 1);
        Assert.Equal("1.00", App.Get<Text>("calcText").text);
        Assert.Equal(1, Settings.Instance.getCalc());
        Assert.Equal(1, PlayerPrefs.GetFloat(" calculating_key"));
    }

    [Fact]
    public void HoldingPlusTurnsTheManualCalibrationFasterAndResetClearsIt()
    {
        App.Start();
        // The 1 s hold is twice as long as the 0.5 s hold, so a gain of more than twice the first
        // shows that the rate grows while the button is held. The angle drives the label to two
        // decimals, the pref and the phone's z rotation; reset then zeroes the pref.
        Scene.Hold("x/onDownPlus", 0.5f);
        float half = CalibrationCenter.calibrationAngle.x;
        Scene.Hold("x/onDownPlus", 1);
        float x = CalibrationCenter.calibrationAngle.x;
        Assert.True(x - half > 2 * half);
        Assert.Equal(x.ToString("F2") + "°", App.Get<Text>("x/text").text);
        Assert.Equal(x, PlayerPrefs.GetFloat("anglePrefsx"));
        Assert.Equal(x, Scene.Find("calibrationCenter/phone").transform.eulerAngles.z, 4);
        Scene.Click("calibrationCenter/reset");
        Assert.Equal(0, PlayerPrefs.GetFloat("anglePrefsx"));
    }

    [Fact]
    public void ASavedReadingKeepsItsNoteAndTopsTheList()
    {
        App.Start();
        // The same 0.2 g tilt that reads 11.5° in the level test is saved as var2 -11.5 and rot
        // 90. The new paper is first in the container, level with the container's parent, and
        // deleting and rebuilding the list keeps the top paper at that spot.
        App.Tilt(0.2f, 0, -0.98f);
        App.Open("openSavePanel");
        Scene.Type("inputField", "shelf");
        App.Open("acceptSave");
        SaveStruct saved = SaveStruct.loadStruct(0);
        Assert.Equal("shelf", saved.text);
        Assert.Equal(-11.5f, saved.var2, 1);
        Assert.Equal(90, saved.rot, 1);
        Assert.Equal(DateTime.Now.Day, saved.day);
        Transform top = Scene.Find("container").transform.GetChild(0);
        Assert.Equal("shelf", top.GetComponent<PiecePaper>().text.text);
        Assert.Equal(0, top.position.y - Scene.Find("container").transform.parent.position.y);
        Clipboard.Instance.delete();
        Clipboard.Instance.Init();
        top = Scene.Find("container").transform.GetChild(0);
        Assert.Equal(0, top.position.y - Scene.Find("container").transform.parent.position.y);
    }

    [Fact]
    public void TheListShowsTheNewestFifteenThenFiveMoreAFrameAndTrashYesDeletesAll()
    {
        // Slots 0 to 21 are filled and last_save is 22. The list first builds the newest 15, 21
        // down to 7. Scrolling to the bottom adds 5 in that frame, so child 15 is 6, and the next
        // frame adds the last 2. Only yes empties the list and resets lastSave, and slot 22, never
        // written, then loads var1 as 1000.
        App.Start(() =>
        {
            for (int i = 0; i < 22; i++)
                SaveStruct.saveStruct(new SaveStruct(i, 0, 0, 0, DateTime.Now, i.ToString()), i);
            PlayerPrefs.SetInt("last_save", 22);
        });
        Transform container = Scene.Find("container").transform;
        Assert.Equal(15, container.childCount);
        Assert.Equal("21", container.GetChild(0).GetComponent<PiecePaper>().text.text);
        App.Open("openClipBoard");
        Scene.Scroll("scroll", 0);
        Assert.Equal(20, container.childCount);
        Assert.Equal("6", container.GetChild(15).GetComponent<PiecePaper>().text.text);
        Scene.Frame();
        Assert.Equal(22, container.childCount);
        Scene.Click("trashBut");
        Scene.Click("noBut");
        Assert.Equal(22, container.childCount);
        Scene.Click("trashBut");
        Scene.Click("yesBut");
        Assert.Equal(0, container.childCount);
        Assert.Equal(0, SaveManager.Instance.lastSave);
        Assert.Equal(1000, SaveStruct.loadStruct(22).var1);
    }

    [Fact]
    public void ShareRateAndTutorialOpenTheirLinks()
    {
        App.Start();
        // Each button's link is printed as an OpenURL line, which App.Output captures.
        string said = App.Output(() =>
        {
            foreach (string button in new string[] { "Rate", "ShareG", "ShareF", "ShareT", "tutorial" })
                Scene.Click(button);
        });
        Assert.Contains("OpenURL market://details?id=com.example.level", said);
        Assert.Contains("OpenURL https://plus.google.com/share?url=https://video.example/level", said);
        Assert.Contains("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://video.example/level", said);
        Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=", said);
        Assert.Contains("OpenURL https://www.youtube.com", said);
    }

    [Fact]
    public void ResetClearsEveryStoredValue()
    {
        App.Start();
        // After Reset, reading the averaging pref with a default of -1 returns -1, showing the key
        // is gone.
        App.Open("openSettings");
        Scene.Slide("slider", 1);
        Scene.Click("Reset");
        Assert.Equal(-1, PlayerPrefs.GetFloat(" calculating_key", -1));
    }

    [Fact]
    public void AScreenshotIsScreenSizedAtTheEndOfTheFrame()
    {
        App.Start();
        Texture2D shot = null;
        // The callback does not fire during GetScreenshot. Once the frame ends it receives a
        // texture the size of the 1920×1080 screen.
        SA_ScreenShotMaker.Instance.OnScreenshotReady = texture => shot = texture;
        SA_ScreenShotMaker.Instance.GetScreenshot();
        Assert.Null(shot);
        Scene.Frame();
        Assert.Equal(1920, shot.width);
        Assert.Equal(1080, shot.height);
    }

    /// <summary>
    /// These three empty subclasses give the singleton bases their own static instances for this
    /// test alone.
    /// </summary>
    class Found : SA_Singleton<Found> { }
    class Made : SA_Singleton<Made> { }
    class Plain : SA_NonMonoSingleton<Plain> { }

    [Fact]
    public void SingletonsFindOrCreateTheirInstanceOnce()
    {
        App.Start();
        // An existing component is found as the instance. Otherwise one is made on a new object
        // named after the type and then reused. After the found object is destroyed, the next call
        // creates a fresh instance, and after Engine.End, Made has no instance.
        Found found = new GameObject("found").AddComponent<Found>();
        Assert.Same(found, Found.Instance);
        Made made = Made.Instance;
        Assert.Equal("Made", made.gameObject.name);
        Assert.Same(made, Made.Instance);
        Assert.Same(Plain.Instance, Plain.Instance);
        UnityEngine.Object.DestroyImmediate(found.gameObject);
        Assert.Equal("Found", Found.Instance.gameObject.name);
        Engine.End();
        Assert.Null(Made.Instance);
    }

    [Fact]
    public void LetterSpacingMovesEachCharacterAnchoredByAlignment()
    {
        App.Start();
        App.Buy();
        App.Open("calibrationBut");
        Text text = App.Get<Text>("instructionText");
        text.text = "AB";
        text.fontSize = 40;
        // The twelve zeroed vertices form two six-vertex quads, so vertex 5 ends A and vertex 6
        // starts B. At font size 40 the letters end 4 apart. MiddleCenter moves A by -2 and B by
        // +2; LowerRight moves A by -4 and leaves B at 0.
        foreach (TextAnchor anchor in new TextAnchor[] { TextAnchor.MiddleCenter, TextAnchor.LowerRight })
        {
            text.alignment = anchor;
            var mesh = new VertexHelper();
            mesh.AddUIVertexTriangleStream(new System.Collections.Generic.List<UIVertex>(new UIVertex[12]));
            App.Get<LetterSpacing>("instructionText").ModifyMesh(mesh);
            var moved = new System.Collections.Generic.List<UIVertex>();
            mesh.GetUIVertexStream(moved);
            float shift = anchor == TextAnchor.MiddleCenter ? 2 : 4;
            Assert.Equal(-shift, moved[5].position.x);
            Assert.Equal(4 - shift, moved[6].position.x);
        }
    }
}
