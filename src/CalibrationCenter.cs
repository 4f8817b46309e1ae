/*
 * Runs a manual calibration screen that keeps three angle offsets in the static calibrationAngle.
 * Each offset is clamped to ±4 and written to PlayerPrefs on every change. Pressing a plus or
 * minus button nudges its axis once, then keeps changing it faster each frame until release.
 * setPhone shows the values as text and applies them, with axes reordered, to a phone model's
 * rotation.
 */
using UnityEngine;
using UnityEngine.UI;


public class CalibrationCenter : MonoBehaviour
{
    const float maxAberration = 4f;
    public static Vector3 calibrationAngle;
    public Transform phone;
    public Text[] text;
    public float a;
    public float vStart;
    public Transform[] arrows;

    /// <summary>
    /// For each axis, v is the growing step while a button is held and isPress is -1, 0 or +1.
    /// </summary>
    Vector3 v = new Vector3();
    Vector3 isPress = new Vector3();
    float scale = 0.01f;

    string angleKey = "anglePrefs";

    void Start()
    {
        calibrationAngle = new Vector3();
        calibrationAngle.x = PlayerPrefs.GetFloat(angleKey + "x");
        calibrationAngle.y = PlayerPrefs.GetFloat(angleKey + "y");
        calibrationAngle.z = PlayerPrefs.GetFloat(angleKey + "z");
        setPhone();
    }

    void Update()
    {
        for (int i = 0; i < 3; i++)
        {
            if (isPress[i] != 0)
            {
                // The step grows by a·dir per second but is added every frame, so a held button
                // speeds up the change.
                v[i] += a * isPress[i] * Time.deltaTime;
                addAngle(v[i], i);
            }

        }
    }

    void OnEnable()
    {
        foreach (Transform t in arrows)
            t.gameObject.SetActive(false);
    }

    public void onDownPlus(int axis)
    {
        buttonDown( axis, 1);
    }
    public void onDownMinus(int axis)
    {
        buttonDown( axis, -1);
    }
    void buttonDown(int axis, int dir)
    {
        // Clearing all axes first keeps only one axis active at a time.
        eraseButtons();
        isPress[axis] = dir;
        // This immediate 0.01 step lets a single tap change the angle without holding.
        addAngle(scale * dir, axis);
        arrows[axis].gameObject.SetActive(true);
        Vector3 vs = arrows[axis].localScale;
        // The sign of the arrow's z scale shows the direction of the change.
        vs.z = 0.1f * dir;
        arrows[axis].localScale = vs;
    }
    public void onUp(int axis)
    {
        arrows[axis].gameObject.SetActive(false);
        isPress[axis] = 0;
        v[axis] = 0;
    }

    void eraseButtons()
    {
        for (int i = 0; i < 3; i++)
        {
            arrows[i].gameObject.SetActive(false);
            v[i] = 0;
            isPress[i] = 0;
        }
    }

    public void reset()
    {
        calibrationAngle = Vector3.zero;
        setPhone();
    }

    public void tutorial()
    {
        Application.OpenURL("https://www.youtube.com");
    }


    void addAngle(float a, int axis)
    {
        calibrationAngle[axis] += a;
        calibrationAngle[axis] = Mathf.Clamp(calibrationAngle[axis], -maxAberration, maxAberration);
        setPhone();
    }

    void setPhone()
    {
        // These keys take no suffix, the same keys CalibrationTutorial uses for slot 1.
        PlayerPrefs.SetFloat(angleKey + "x", calibrationAngle.x);
        PlayerPrefs.SetFloat(angleKey + "y", calibrationAngle.y);
        PlayerPrefs.SetFloat(angleKey + "z", calibrationAngle.z);
        for (int i = 0; i < 3; i++)
        {
            text[i].text = calibrationAngle[i].ToString("F2") + "°";
        }
        // The model's Euler angles take x from y, y from -z and z from x; e.g. (1,2,3) becomes
        // (2,-3,1).
        Vector3 v = calibrationAngle;
        v.x = calibrationAngle.y;
        v.y = -calibrationAngle.z;
        v.z = calibrationAngle.x;
        phone.eulerAngles = v;

    }

}
