using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the colour field onto the Image every frame, so an Animation can drive the colour by
/// keying c.
/// </summary>
public class ColorImageAnimation : MonoBehaviour {
	public Color c;
	public Image i;
	
	// Update is called once per frame
	void Update () {
		i.color = c;
	}
}
