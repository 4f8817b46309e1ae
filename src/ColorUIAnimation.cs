using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the colour field onto the Text every frame, so an Animation can drive the colour by
/// keying c.
/// </summary>
public class ColorUIAnimation : MonoBehaviour {
	public Color c;
	public Text t;

	// Update is called once per frame
	void Update () {
		t.color = c;
	}
}
