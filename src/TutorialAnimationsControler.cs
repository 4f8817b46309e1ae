/*
 * Drives two tutorial hints. show(i) plays the arrows' appear clip; after appearTime (0.4 s),
 * Update loops the arrow rotation with phone clip i, restarting both whenever the arrow clip ends.
 * hide() waits for the current arrow clip to finish, then hides the arrows and restores the
 * phone's rotation. Separately, blinkRout cycles a blink over fades 0 to 3 every blinkTime through
 * a self-restarting coroutine, until chooseFade marks one fade, which the chain then shows before
 * stopping. Init resets both hints and all flags.
 */
using UnityEngine;
using System.Collections;

public class TutorialAnimationsControler : MonoBehaviour {
    public Animation phoneAnim, arrowAnim;
    public Animation[] fadesAnim;
    public Transform phone;
    public Vector3[] angleArrows;
    public Transform arrows;
    private string hideFade = "HideFade", showFade = "ShowFade", blinkFade = "BlinkFade",
                    showArrows = "ShowArrows", hideArrows = "HideArrows", rotateArrows = "ArrowRotate";
    private string[] phoneAnimNames = new string[] { "PhoneRotatePU", "PhoneRotateHR", "PhoneRotatePD", "PhoneRotateHL", "PhoneRotate" };
    private Vector3 startPhoneRotation;
    private float appearTime = 0.4f, buf, blinkTime = 0.4f;
    private bool isAnim = false, wantStop = false, wantAnim = false,
        isBlinking = false, isChoosen = false;
    private int waitingAnim, choosenFade, curFade;

    /// <summary>
    /// Restores the rotation captured in Start; if called before Start, that rotation is still
    /// Vector3.zero.
    /// </summary>
    public void Init() {
        StopAllCoroutines();
        phoneAnim.Stop();
        Functions.disapearObject(arrows);
        phone.eulerAngles = startPhoneRotation;
        buf = 0;
        isAnim = false;
        wantAnim = false;
        wantStop = false;
        isBlinking = false;
        isChoosen = false;

        foreach (Animation anim in fadesAnim) {
            Functions.disapearObject(anim.transform);
        }
    }

    void Start() {
        startPhoneRotation = phone.eulerAngles;
    }

    /// <summary>
    /// i indexes both angleArrows and the five phone clip names, so it must be valid for both
    /// arrays.
    /// </summary>
    public void show(int i) {
        isAnim = true;
        buf = 0;
        waitingAnim = i;

        arrowAnim.Play(showArrows);
        arrows.GetChild(0).localRotation = Quaternion.Euler(Vector3.zero);
        arrows.eulerAngles = angleArrows[i];
    }

    public void hide() {
        wantStop = true;
    }

    void Update() {
        if (isAnim) {
            buf += Time.deltaTime;
            // For example, at 60 fps buf passes 0.4 after about 25 frames, and only then does the
            // rotation loop start.
            if (buf > appearTime) {
                isAnim = false;
                wantAnim = true;
                buf = 0;
                arrowAnim.Play(rotateArrows);
                phoneAnim.Play(phoneAnimNames[waitingAnim]);
            }
        }

        // Checked before wantAnim, so a pending hide wins. It takes effect only once the current
        // arrow clip has finished.
        if (wantStop) {
            if (!arrowAnim.isPlaying) {
                arrowAnim.Play(hideArrows);
                phone.eulerAngles = startPhoneRotation;
                wantStop = false;
                wantAnim = false;
            }
        }else if (wantAnim) {
            if (!arrowAnim.isPlaying) {
                arrowAnim.Play(rotateArrows);
                phoneAnim.Play(phoneAnimNames[waitingAnim]);
            }
        }
    }

    /// <summary>
    /// If a fade is chosen, it is hidden and blinking resumes at the next index after half of
    /// blinkTime (0.2 s). For example, chosen fade 2 resumes at 3.
    /// </summary>
    public void blinkRout() {
        if (isChoosen) {
            curFade = choosenFade + 1;
            fadesAnim[choosenFade].Play(hideFade);
            isChoosen = false;
            StartCoroutine(delayBlink());
        }else if (!isBlinking) {
            StartCoroutine(blinkNext());
        }
        // Set in every branch, so later calls while a chain is running start no second chain.
        isBlinking = true;
    }

    /// <summary>
    /// While blinking, the fade is not shown here; the running blinkNext shows it on its next tick
    /// and ends the chain.
    /// </summary>
    public void chooseFade(int f) {
        if (isChoosen)
            fadesAnim[choosenFade].Play(hideFade);

        choosenFade = f;
        isChoosen = true;
        if(!isBlinking)
            fadesAnim[choosenFade].Play(showFade);
        isBlinking = false;
    }

    public void hideChoosenFade () {
        fadesAnim[choosenFade].Play(hideFade);
    }

    IEnumerator blinkNext() {
        if (isChoosen) {
            fadesAnim[choosenFade].Play(showFade);
            yield break;
        }

        // Wraps after index 3, so only fades 0 to 3 blink, whatever the array length.
        if (curFade > 3)
            curFade = 0;

        fadesAnim[curFade].Play(blinkFade);
        curFade++;

        yield return new WaitForSeconds(blinkTime);
        // Each step starts a new coroutine instead of looping; Init's StopAllCoroutines is what
        // ends the chain.
        StartCoroutine(blinkNext());
    }

    IEnumerator delayBlink() {
        yield return new WaitForSeconds(blinkTime * 0.5f);
        StartCoroutine(blinkNext());
    }

}
