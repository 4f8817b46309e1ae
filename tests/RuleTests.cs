/*
 * Checks the edge cases that the job tests rest on: the queue's averaging window, the premium
 * clock, Back timing, calibration slots and limits, ad fallbacks, the stored toggle setting, paper
 * layout and the surface level's threshold. Each test starts the app, sometimes seeding prefs in
 * the hook that runs before the first frame. Its values sit just inside or just outside each rule.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void TheQueueKeepsOneEventPastItsWindowTakesThePremiumWindowAndCalibratesOnlyPremium()
    {
        // Angles of 5 are seeded on x and y so that the calibrated reading differs from the raw
        // one.
        App.Start(() =>
        {
            PlayerPrefs.SetFloat("anglePrefsx", 5);
            PlayerPrefs.SetFloat("anglePrefsy", 5);
        });
        // After a frame pointing right and 1/60 s pointing up, the reading equals the mean of one
        // right and one up vector, (0.5, 0.5, 0).
        Engine.acceleration = Vector3.right;
        Engine.Frame(1);
        App.Tilt(0, 1, 0, 1f / 60);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), AccelerometerQueue.curAccVec);
        // In the default window, 0.3 s of pointing right is not yet a pure right reading, but 0.45
        // s is. Before buying, curAcc(true) returns the raw reading despite the seeded angles.
        App.Tilt(1, 0, 0, 0.3f);
        Assert.NotEqual(Vector3.right, AccelerometerQueue.curAccVec);
        Scene.Wait(0.15f);
        Assert.Equal(Vector3.right, AccelerometerQueue.curAccVec);
        Assert.Equal(AccelerometerQueue.curAccVec, AccelerometerQueue.curAcc(true));
        App.Buy();
        // As a premium user with the slider at 1, 0.45 s pointing up is still mixed, while 1.05 s
        // is pure. Now only curAcc(true) differs from the raw reading.
        Settings.Instance.slider.value = 1;
        App.Tilt(0, 1, 0, 0.45f);
        Assert.NotEqual(Vector3.up, AccelerometerQueue.curAccVec);
        Scene.Wait(0.6f);
        Assert.Equal(Vector3.up, AccelerometerQueue.curAccVec);
        Assert.NotEqual(AccelerometerQueue.curAccVec, AccelerometerQueue.curAcc(true));
        Assert.Equal(AccelerometerQueue.curAccVec, AccelerometerQueue.curAcc(false));
    }

    [Fact]
    public void PremiumIsAPurchaseOrADayAfterAVideoWithTheClockUpToAnHourBehind()
    {
        App.Start();
        Assert.False(CamerasControler.Instance.isPro());
        // A video watched up to a day ago, or up to an hour ahead of the clock, counts. -23.9 h
        // and +0.9 h give premium; +1.1 h and -24.1 h do not.
        foreach ((double hours, bool pro) in new (double, bool)[] { (-23.9, true), (0.9, true), (1.1, false), (-24.1, false) })
        {
            App.Watched(DateTime.Now.AddHours(hours));
            Assert.Equal(pro, CamerasControler.Instance.isPro());
        }
        App.Buy();
        Assert.True(CamerasControler.Instance.isPro());
    }

    [Fact]
    public void ResumingEndsADayThatRanOutWhileAwayAndRetriesTheAdLoad()
    {
        // A day watched now hides chooseBut from the first frame. While paused, the watch time
        // moves 25 h back, and premium ends within 0.2 s of resuming. Today then plays
        // loadingAlert once and, 2.5 s later, opens adCanvas.
        App.Start(() => App.Watched(DateTime.Now));
        // The plugin is still initialising when the first load is due, so none is made.
        GoogleMobileAd.IsInited = false;
        Scene.Wait(2.5f);
        GoogleMobileAd.IsInited = true;
        Assert.False(App.Shown("chooseBut"));
        Engine.Pause(true);
        App.Watched(DateTime.Now.AddHours(-25));
        Engine.Pause(false);
        Scene.Wait(0.2f);
        Assert.True(App.Shown("chooseBut"));
        Assert.False(App.Shown("calibrationBut"));
        Scene.Click("today");
        Assert.Single(App.Get<Animation>("loadingAlert").played);
        Scene.Wait(2.5f);
        App.Open("today");
        Assert.True(App.Shown("adCanvas"));
    }

    [Fact]
    public void BackClosesTheTopmostPanelAndOnlyTwoPressesWithinASecondQuit()
    {
        // Back closes the clipboard before the settings under it, and Alert stays silent while
        // panels close. At the top level, two Backs more than a second apart each play Alert and
        // do not quit.
        App.Start();
        App.Open("openSettings");
        App.Open("openClipBoard");
        Scene.Back();
        Scene.Wait(0.5f);
        Assert.False(App.Shown("clipboard"));
        Assert.True(App.Shown("settings"));
        Scene.Back();
        Scene.Wait(0.5f);
        Assert.False(App.Shown("settings"));
        Assert.Empty(App.Get<Animation>("Alert").played);
        Scene.Back();
        Scene.Wait(1.1f);
        Scene.Back();
        Assert.Equal(2, App.Get<Animation>("Alert").played.Count);
        Assert.False(Engine.quit);
    }

    [Fact]
    public void CalibratingSlotTwoOnASideEdgeTakesZFromXAndAnUnfinishedRunDropsTheSide()
    {
        // calibKey 2 sends the run to slot two. The stored 1.72 for z matches asin(0.03) ≈ 1.72°,
        // and slot one's x stays 0. Leaving and then redoing only two of the four steps leaves
        // getSavedSide at 7.
        App.Start(() => PlayerPrefs.SetInt("calibKey", 2));
        App.Calibrate(new Vector3(0.999f, 0.03f, 0.02f), new Vector3(-0.999f, 0.03f, 0.02f));
        Assert.Equal("1.7°", App.Get<Text>("axisText2").text);
        Assert.Equal(1.72f, PlayerPrefs.GetFloat("anglePrefsz2"), 2);
        Assert.Equal(1, PlayerPrefs.GetInt("sideKey2"));
        Assert.Equal(0, PlayerPrefs.GetFloat("anglePrefsx"));
        App.Open("pack/back");
        App.Open("calibrationBut");
        App.Tilt(0, 0, -1);
        App.Measure();
        App.Measure();
        Assert.Equal(7, CalibrationTutorial.Instance.getSavedSide());
    }

    [Fact]
    public void CalibrationResetNeedsTwoTapsWithinASecond()
    {
        // A tap 1.5 s after the first counts as a new first tap, so the stored 1.5 stays. The next
        // tap, within a second, clears both the angle and the axis label.
        App.Start(() => PlayerPrefs.SetFloat("anglePrefsx", 1.5f));
        App.Buy();
        App.Open("calibrationBut");
        Scene.Click("pack/reset");
        Assert.Equal("TAP TWICE TO RESET", App.Get<Text>("alertText").text);
        Scene.Wait(1.5f);
        Scene.Click("pack/reset");
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("anglePrefsx"));
        Scene.Click("pack/reset");
        Assert.Equal("AXES RESET", App.Get<Text>("alertText").text);
        Assert.Equal(0, PlayerPrefs.GetFloat("anglePrefsx"));
        Assert.Equal("0.0°", App.Get<Text>("axisText0").text);
    }

    [Fact]
    public void TheTutorialButtonMeasuresFourSecondsFaceUpAndIgnoresPressesWhileHidden()
    {
        App.Start();
        App.Buy();
        App.Open("calibrationBut");
        // Pointing up disables the button and lying flat enables it. The second press straight
        // after the first adds nothing, giving one ShowBuffor and one reading. After equal and
        // opposite x tilts, the reading's y is 0 within 0.3.
        TutorialButton button = App.Get<TutorialButton>("pack/button");
        App.Tilt(0, 1, 0, 0.5f);
        Assert.False(button.button.interactable);
        App.Tilt(0, 0, -1, 0.5f);
        Assert.True(button.button.interactable);
        var readings = new System.Collections.Generic.List<Vector2>();
        button.OnCalculated += angles => readings.Add(angles);
        Scene.Click("pack/button");
        Scene.Click("pack/button");
        App.Tilt(0.1f, 0, -0.995f, 2);
        App.Tilt(-0.1f, 0, -0.995f, 2.5f);
        Assert.Single(App.Get<Animation>("buffor").played, clip => clip == "ShowBuffor");
        Assert.Single(readings);
        Assert.Equal(0, readings[0].y, 0.3f);
    }

    [Fact]
    public void AReadyInterstitialIsShownInsteadOfTheAppsAdAndClosingItGivesADay()
    {
        App.Start();
        // With fill on, an ad is ready when today is tapped. Neither loadingAlert nor adCanvas
        // appears, yet premium follows.
        GoogleMobileAd.fill = true;
        Scene.Wait(2.5f);
        Scene.Click("today");
        Scene.Wait(2.5f);
        Assert.Empty(App.Get<Animation>("loadingAlert").played);
        Assert.False(App.Shown("adCanvas"));
        Assert.True(App.Shown("calibrationBut"));
    }

    [Fact]
    public void ManualCalibrationKeepsEachAxisWithinFourDegrees()
    {
        App.Start();
        // Three seconds of plus stop y at 4, and four seconds of minus stop it at -4, shown as
        // -4.00°.
        Scene.Hold("y/onDownPlus", 3);
        Assert.Equal(4, CalibrationCenter.calibrationAngle.y);
        Scene.Hold("y/onDownMinus", 4);
        Assert.Equal(-4, CalibrationCenter.calibrationAngle.y);
        Assert.Equal("-4.00°", App.Get<Text>("y/text").text);
    }

    [Fact]
    public void TheStoredSecondSettingIsAppliedOnTheFirstOpenOnly()
    {
        // With second_key stored as 1, the first open sets the toggle, knob and fader directly,
        // with no animation. A later tap turns the toggle off, stores 0 and plays only ToggleOff.
        App.Start(() => PlayerPrefs.SetInt("second_key", 1));
        App.Open("openSettings");
        Toggle toggle = App.Get<Toggle>("toggle");
        Assert.True(toggle.isOn);
        Assert.Equal(11.8f, App.Get<RectTransform>("knob").anchoredPosition.x);
        Assert.Equal(1, App.Get<Image>("toggleFader").color.a);
        Assert.Empty(App.Get<Animation>("toggle").played);
        App.Open("closeSettings");
        App.Open("openSettings");
        Scene.Click("toggle");
        Assert.Equal(0, PlayerPrefs.GetInt("second_key"));
        Assert.Equal(new string[] { "ToggleOff" }, App.Get<Animation>("toggle").played);
    }

    [Fact]
    public void APaperPlacesItsBubblesAndDateAndLowersTheDateWithoutANote()
    {
        App.Start();
        // bubble2's y of -16 × sqrt(0.05 / 90) ≈ -0.377 follows the second value, and the circle
        // takes the rotation 45. Date and time read day/month/year and h:mm, and with an empty
        // note the date drops to -30.
        PiecePaper paper = App.Get<PiecePaper>("savePack/paper");
        paper.setPaper(new SaveStruct(22.5f, -0.05f, 3, 45, new DateTime(2026, 2, 1, 9, 5, 0), ""));
        paper.setText();
        Assert.Equal(11, paper.bubble1.localPosition.y, 3);
        Assert.Equal(-16 * Mathf.Sqrt(0.05f / 90), paper.bubble2.localPosition.y, 3);
        Assert.Equal(45, paper.circle.eulerAngles.z);
        Assert.Equal("1/2/2026", paper.date.text);
        Assert.Equal("9:05", paper.time.text);
        Assert.Equal(-30, paper.dateRect.localPosition.y);
    }

    [Fact]
    public void TheSurfaceLevelHidesItsMarksUnderATenthOfADegree()
    {
        App.Start();
        // A tenth of a degree is about 0.001745 g. 0.0017 g is about 0.097° and hides mark1;
        // 0.0021 g is about 0.120° and shows it.
        App.Tilt(0.0017f, 0, -1);
        Assert.False(Scene.Find("mark1").activeSelf);
        App.Tilt(0.0021f, 0, -1);
        Assert.True(Scene.Find("mark1").activeSelf);
    }
}
