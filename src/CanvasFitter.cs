/*
 * Sets the anchored x to xScale times half the screen width on a 1024-high canvas, plus xSpace; at
 * 1920×1080 that half width is about 910.
 */
using UnityEngine;

public class CanvasFitter : MonoBehaviour {
	private float pixelHeight = 1024;
	public float xScale;
	public float xSpace;
	// Use this for initialization
	void Start () {
		float width = pixelHeight * Screen.width/Screen.height * 0.5f;
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		Vector2 v2 = rt.anchoredPosition;
		v2.x = width * xScale + xSpace;
		rt.anchoredPosition = v2;
	}
}
