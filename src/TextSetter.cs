/*
 * Writes one string into every listed Text, then plays the Animation's default clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSetter : MonoBehaviour {

    public Animation anim;
    public Text[] text;

    public void setText(string t) {
        foreach (Text tex in text)
            tex.text = t;

        anim.Play();
    }
}
