/*
 * Runs a guided calibration through a state counter from 0 to 3, and each OnCalculated result from
 * the button advances it after 0.4 s. States 0 and 1 each take a reading; the two are averaged and
 * negated into x and y. States 2 and 3 do the same for z, using the x or y components depending on
 * the side the phone is held on. Results go to the static calibrationAngle and to PlayerPrefs in
 * one of two slots chosen by calibKey, along with the side, which AccelerometerQueue reads. A
 * reset needs two taps within a decaying timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CalibrationTutorial : MonoBehaviour
{
    public static CalibrationTutorial Instance;
    public static Vector3 calibrationAngle;
    public TextSetter[] axisText;
    public InstructionDisplayer instructionText;
    public TutorialButton button;
    public TutorialAnimationsControler animations;
    public Animation Alert;

    public GameObject[] alertContain;

    public RectTransform alertText;
    float alertBegin = -65;
    float alertEnd;

    /// <summary>
    /// Holds the first reading of each pair until the second arrives; z stays 0 because readings
    /// are Vector2.
    /// </summary>
    Vector3 anglesBuffor;

    /// <summary>
    /// Holds a PhoneOrientation value; values below 4 are selectable sides.
    /// </summary>
    int sideChoosen;
    int state;
    bool isRunning;
    bool enableChoosing;

    string angleKey = "anglePrefs";
    string sideKey = "sideKey";
    string calibKey = "calibKey";

    List<Vector3> angles;

    /// <summary>
    /// A double-tap timer for reset, drained by one per second in Update and kept at 0 or above.
    /// </summary>
    float alertBuf;

    void Start()
    {
        Instance = this;
        load();
        button.OnCalculated += onCalculated;
    }
    public void onSecondChange()
    {
        // Switches between slots 1 and 2, refreshes the button and loads the new slot's angles.
        int i = getCalibNumber();
        setCalibNumber(i == 1 ? 2 : 1);
        SecondButton.Instance.checkButton();
          load();
    }



    public void Init()
    {

        // Cancelling a pending gotoState keeps a stale advance from bumping the restarted state.
        StopAllCoroutines();

        state = 0;
        isRunning = true;

        instructionText.show(0);
        button.Init();
        animations.Init();
    }

    void Update()
    {
        if (isRunning)
        {
            if (state == 0 || state == 1)
            {
                // In the first two states the button is enabled only while the orientation is 4.
                button.setActive(PhoneOrientation.curOrientation == 4);
            }
            if (state == 2 && enableChoosing)
            {
                int o = PhoneOrientation.curOrientation;
                // The side is re-decided only when the orientation changes.
                if (sideChoosen != o)
                {
                    sideChoosen = o;
                    buttonDecide();
                }
            }
        }
        alertBuf -= Time.deltaTime;
        if (alertBuf < 0)
            alertBuf = 0;
    }

    public void onCalculated(Vector2 angles)
    {
        if (state == 0)// perpendicular
        {
            anglesBuffor = angles;
            StartCoroutine(gotoState());
            instructionText.hide();
        }
        else if (state == 1)// after perpendicular
        {
            instructionText.hide();
            // E.g. readings x 1.0 and 3.0 average to 2.0, which is stored as -2.0.
            calibrationAngle.x = -((anglesBuffor.x + angles.x) * 0.5f);
            calibrationAngle.y = -((anglesBuffor.y + angles.y) * 0.5f);
            save();
            // The old side is removed, so getSavedSide returns 7 until state 3 saves a new one.
            deleteSide();
            setAxis(0,calibrationAngle.x);
            setAxis(1, calibrationAngle.y);
            StartCoroutine(gotoState());
        }
        else if (state == 2)// horizontal
        {
            anglesBuffor = angles;
            StartCoroutine(gotoState());
              instructionText.hide();
        }
        else if (state == 3)// after horizontal
        {
            instructionText.hide();
            // Sides 0 and 2 use the y components; any other side uses x.
            if (sideChoosen == 0 || sideChoosen == 2)
                calibrationAngle.z = -((anglesBuffor.y + angles.y) * 0.5f);
            else
                calibrationAngle.z = -((anglesBuffor.x + angles.x) * 0.5f);
            save();
            saveSide();
            setAxis(2, calibrationAngle.z);
            StartCoroutine(gotoState());
            animations.hideChoosenFade();
            button.isEnd = true;
        }
    }

    public void buttonNext()
    {
        // Hides the animations in states 1 and 3, and in state 2 freezes the side choice.
        if (state == 1 || state == 3)
            animations.hide();
        if (state == 2)
            enableChoosing = false;
    }

    /// <summary>
    /// Waits 0.4 s, then advances: state 1 shows animation 4, state 2 opens side choosing from the
    /// current orientation, and state 3 shows the chosen side.
    /// </summary>
    IEnumerator gotoState()
    {
        yield return new WaitForSeconds(0.4f);
        state++;
        instructionText.show(state);
        if (state == 1)
            animations.show(4);
        if (state == 2)
        {
            enableChoosing = true;
            sideChoosen = PhoneOrientation.curOrientation;
            buttonDecide();
        }
        if (state == 3)
            animations.show(sideChoosen);
    }

    void buttonDecide()
    {
        if (sideChoosen < 4)
        {
            animations.chooseFade(sideChoosen);
            button.setActive(true);
        }
        else
        {
            animations.blinkRout();
            button.setActive(false);
        }
    }

    public void reset()
    {
        // The first tap raises the timer from 0 to 1, which fails the test and shows the alert; a
        // second tap 0.3 s later gives 0.7 + 1 = 1.7 and resets.
        alertBuf += 1f;
        if (alertBuf > 1)
        {
            deleteSide();
            calibrationAngle = Vector3.zero;
            save();
            setAxisText(calibrationAngle);
            Init();
            setAlert(false);
            alertBuf = 0;
        }
        else
        {
            setAlert(true);
            Alert.Play("AddAlertExit");
        }
    }

    void setAlert(bool active)
    {
        Vector2 v = alertText.anchoredPosition;
        // The text is placed at alertBegin (-65) while the alert shows, and at alertEnd otherwise.
        v.x = active ? alertBegin : alertEnd;
        alertText.anchoredPosition = v;

        foreach (GameObject g in alertContain)
        {
            // Elements without a Text are expected to carry an Image, which is toggled instead.
            Text t = g.GetComponent<Text>();
            if (t == null)
            {
                g.GetComponent<Image>().enabled = active;
            }
            else
                t.enabled = active;
        }


        alertText.GetComponent<Text>().text = active ? "TAP TWICE TO RESET" : "AXES RESET";




    }

    void load()
    {
        // Slot 2 adds the suffix "2" to each key; slot 1 uses the bare keys, and missing keys load
        // as 0.
        string num = getCalibNumber() == 2 ? "2" : "";
        calibrationAngle = new Vector3();
        calibrationAngle.x = PlayerPrefs.GetFloat(angleKey + "x" + num);
        calibrationAngle.y = PlayerPrefs.GetFloat(angleKey + "y" + num);
        calibrationAngle.z = PlayerPrefs.GetFloat(angleKey + "z" + num);
        setAxisText(calibrationAngle);
    }

    void save()
    {
        string num = getCalibNumber() == 2 ? "2" : "";
        PlayerPrefs.SetFloat(angleKey + "x" + num, calibrationAngle.x);
        PlayerPrefs.SetFloat(angleKey + "y" + num, calibrationAngle.y);
        PlayerPrefs.SetFloat(angleKey + "z" + num, calibrationAngle.z);
    }

    void setAxisText(Vector3 v)
    {
        for (int i = 0; i < 3; i++)
        {
            setAxis(i, v[i]);
        }
    }

    void setAxis(int a,float f)
    {
        // Only the display is clamped to ±9.91 with one decimal; the stored angle is unchanged.
        axisText[a].setText(Mathf.Clamp(f, -9.91f, 9.91f).ToString("F1") + "°");
    }

    void saveSide()
    {
        string num = getCalibNumber() == 2 ? "2" : "";
        PlayerPrefs.SetInt(sideKey+num, sideChoosen);
    }

    public int getSavedSide()
    {
        string num = getCalibNumber() == 2 ? "2" : "";
              // 7 is returned when no side is stored for this slot.
              return PlayerPrefs.GetInt(sideKey + num, 7);
    }

    void deleteSide()
    {
        string num = getCalibNumber() == 2 ? "2" : "";
        PlayerPrefs.DeleteKey(sideKey + num);
    }

    public int getCalibNumber()
    {
        // Slot 1 is used until a slot has been stored.
        return PlayerPrefs.GetInt(calibKey, 1);
    }
    void setCalibNumber(int i)
    {
        PlayerPrefs.SetInt( calibKey, i);
    }
}
