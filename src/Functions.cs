/*
 * Hides a transform and every descendant by setting alpha to zero on its SpriteRenderer and on the
 * colors that ColorImageAnimation and ColorUIAnimation hold.
 */
using UnityEngine;
using UnityEngine.UI;

public class Functions {
	public static void disapearObject(Transform t){
		SpriteRenderer s = t.GetComponent<SpriteRenderer>();
		if(s != null){
			Color c = s.color;
			c.a = 0;
			s.color = c;
		}
		// c is changed too, because the component's Update copies it onto the Image every frame.
		ColorImageAnimation ci = t.GetComponent<ColorImageAnimation>();
		if(ci != null){
			Color c = ci.c;
			c.a = 0;
			ci.c = c;
			t.GetComponent<Image>().color = c;
		}
		ColorUIAnimation cui = t.GetComponent<ColorUIAnimation>();
		if(cui != null){
			Color c = cui.c;
			c.a = 0;
			cui.c = c;
			t.GetComponent<Text>().color = c;
		}
		foreach (Transform child in t){
			disapearObject(child);
		}
	}
}
