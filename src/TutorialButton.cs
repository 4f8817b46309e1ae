/*
 * Swaps between a button panel and a progress "buffer" panel to average two Level readings.
 * Pressing the visible button hides it, waits hideTime (0.2 s), then shows the buffer. For
 * calcTime (4 s) it samples horizontalLevel and verticalLevel each frame, filling a bar and
 * animating dots. It then averages the samples, raises OnCalculated, and brings back the button
 * labelled "NEXT" once the buffer has hidden. isEnd keeps the button from reappearing. Init must
 * run first to show "START".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialButton : MonoBehaviour {
    public Level horizontalLevel, verticalLevel;
    public Button button;
    public Animation buttonAnim, bufforAnim;
    public Color calculatingColor, calculatedColor;
    public RectTransform label;
    public Text[] bufforTexts, buttonTexts;

    [HideInInspector]
    public bool isEnd = false;

    private string showButtonAnim = "ShowButton", hideButtonAnim = "HideButton", showBufforAnim = "ShowBuffor", hideBufforAnim = "HideBuffor";
    private float hideTime = 0.2f;
    private float calcTime = 4f;

    private List<Vector2> anglesStock;
    private bool isButtonOn, isBufforOn, isBufforing;
    private float buf;

    /// <summary>
    /// Receives the averaged angles: x from horizontalLevel, y from verticalLevel.
    /// </summary>
    public delegate void Container(Vector2 angles);
    public event Container OnCalculated;

    public void Init() {
        isBufforing = false;
        isBufforOn = false;
        isEnd = false;
        showButton("START");
        StopAllCoroutines();
        Functions.disapearObject(bufforAnim.transform);
    }

    /// <summary>
    /// Ignored while the button is hidden, so presses during sampling cannot restart it.
    /// </summary>
    public void buttonPressed() {
        if (!isButtonOn)
            return;

        showBuffor();
    }

    private void showButton(string t) {
        foreach (Text text in buttonTexts)
            text.text = t;

        // The label is set at once, but the button reappears only 0.6 s after the buffer starts
        // hiding. On that retry isBufforOn is false, so it shows unless isEnd is set.
        if (isBufforOn) {
            hideBuffor();
            StartCoroutine(showButtonCoro(t));
        } else if (!isEnd) {
            buttonAnim.Play(showButtonAnim);
            isButtonOn = true;
        }
    }
    public IEnumerator showButtonCoro(string t) {
        yield return new WaitForSeconds(hideTime + 0.4f);
        showButton(t);
    }
    private void hideButton() {
        buttonAnim.Play(hideButtonAnim);
        isButtonOn = false;
    }

    private void showBuffor() {
        if (isButtonOn) {
            hideButton();
            StartCoroutine(showBufforCoro());
        } else {
            // A new list each time, so every run averages only its own samples.
            anglesStock = new List<Vector2>();
            bufforAnim.Play(showBufforAnim);
            isBufforOn = true;
            isBufforing = true;
            buf = 0;
            label.GetComponent<Image>().color = calculatingColor;
            setLabel(0);
        }
    }
    public IEnumerator showBufforCoro() {
        yield return new WaitForSeconds(hideTime );
        showBuffor();
    }

    private void hideBuffor() {
        bufforAnim.Play(hideBufforAnim);
        isBufforOn = false;
    }

    void Update() {
        if (isBufforing) {
            // One sample per frame, so the count depends on frame rate: about 240 at 60 fps over 4
            // s. Each frame is weighted equally, not by time.
            anglesStock.Add(new Vector2(horizontalLevel.getVar(false), verticalLevel.getVar(false)));
            buf += Time.deltaTime;
            if (buf > calcTime) {
                Vector2 avg = Vector2.zero;
                foreach (Vector2 v in anglesStock)
                    avg += v;
                // At least one sample exists here, because a sample is added before the time
                // check.
                avg /= anglesStock.Count;

                label.GetComponent<Image>().color = calculatedColor;
                isBufforing = false;
                TriggerOnCalculated(avg);
                setLabel(1);
                setText(0);
            }else {
                label.GetComponent<Image>().color = calculatingColor;
                setLabel(buf / calcTime);
                // The fractional part of the time divided by 0.334 gives 0, 1 or 2, plus 1 dots.
                // For example, at time 5.5, 0.5 / 0.334 = 1.49 gives 2 dots.
                setText((int)((Time.time - (int)Time.time) / 0.334f) + 1);
            }
        }
    }

    /// <summary>
    /// The x scale serves as the progress fraction: 0 is empty and 1 is full.
    /// </summary>
    private void setLabel(float r) {
        Vector3 v = label.localScale;
        v.x = r;
        label.localScale = v;
    }

    /// <summary>
    /// d = 0 shows the centred final word. Otherwise d dots are appended with left alignment, so
    /// the word stays fixed while the dots grow.
    /// </summary>
    private void setText(int d) {
        string s;
        if (d == 0) {
            s = "CALCULATED";
            foreach (Text text in bufforTexts)
                text.alignment = TextAnchor.MiddleCenter;
        } else {
            s = "CALCULATING";
            for (int i = 0; i < d; i++)
                s += ".";
            foreach (Text text in bufforTexts)
                text.alignment = TextAnchor.MiddleLeft;
        }

        foreach (Text text in bufforTexts)
            text.text = s;
    }

    public void setActive(bool a) {
        button.interactable = a;
    }

    /// <summary>
    /// Without a subscriber, the "NEXT" button is never shown and the buffer stays visible.
    /// </summary>
    private void TriggerOnCalculated(Vector2 angles) {
        if (OnCalculated != null) {
            OnCalculated(angles);
            showButton("NEXT");
        }
    }
}
