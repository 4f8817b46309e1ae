/*
 * Plays the ToggleOn or ToggleOff clip when the toggle changes. setToggle snaps the visuals
 * straight to the on state without animating. It also sets a flag so the change event caused by
 * setting Toggle.isOn is swallowed once, instead of replaying the clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleAnimations : MonoBehaviour {

    public Animation anim;
    private string offAnim = "ToggleOff", onAnim = "ToggleOn";
    public RectTransform toggle;
    public Image fader;
    public ColorImageAnimation cia;
    private bool setting = false;

    public void onChange(bool isOn) {
        // Consumes the flag set by setToggle, skipping exactly one animation.
        if (setting) {
            setting = false;
            return;
        }

        if (anim.isPlaying) {
            anim.Play(isOn ? onAnim : offAnim);
        } else {
            anim.Play(isOn ? onAnim : offAnim);
        }
    }

    public void setToggle(bool isOn) {
        // Only the on state is applied; false leaves the toggle and its visuals as they are.
        if (isOn) {
            setting = true; 

            gameObject.GetComponent<Toggle>().isOn = isOn;
            Vector2 pos = toggle.anchoredPosition;
            pos.x = 11.8f;
            toggle.anchoredPosition = pos;

            Color c = fader.color;
            c.a = 1;
            fader.color = c;
            // Hands the now fully opaque colour to the ColorImageAnimation so it matches the
            // fader.
            cia.c = c;
        }
    }


}
