/*
 * Fills one clipboard row from a SaveStruct: three angles, two bubble offsets, the circle
 * rotation, the date, the time and the note.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiecePaper : MonoBehaviour {
	public Text var1;
	public Text var2;
	public Text var3;
	public Text date;
	public Text time;
	public Text text;
	public RectTransform bubble1;
	public RectTransform bubble2;
	public RectTransform circle;
	public Transform dateRect;
	public SaveStruct myStruct;

	public void setPaper(SaveStruct ss){
		myStruct = ss;
		var1.text = ss.var1.ToString("F1")+"°";
		var2.text = ss.var2.ToString("F1")+"°";
		var3.text = ss.var3.ToString("F1")+"°";
		Vector3 v3 = bubble1.localPosition;
		v3.y = getBubblePos(ss.var1);
		bubble1.localPosition = v3;
		v3 = bubble2.localPosition;
		v3.y = getBubblePos(ss.var2);
		bubble2.localPosition = v3;
		v3 = circle.eulerAngles;
		v3.z = ss.rot;
		circle.eulerAngles = v3;
		date.text = ss.day+"/"+ss.month+"/"+ss.year;
		time.text = ss.hour + ":" + ss.minute.ToString("D2");
		text.text = ss.text;
	}
	public void setText(){
		// Without a note, the date block moves 10 units down.
		if(myStruct.text == string.Empty){
			Vector3 v3 = dateRect.localPosition;
			v3.y -= 10;
			dateRect.localPosition = v3;
		}
	}
	/// <summary>
	/// The offset is 16 times the square root of |f|/90, plus 3 past 0.1°, with the sign kept: 22.5
	/// gives 3 + 8 = 11, -90 gives -19, and 0 gives 0.
	/// </summary>
	private float getBubblePos(float f){
		float ret = 0;
		float sign = Mathf.Sign(f);
		f = Mathf.Abs(f);
		if(f > 0.1){
			ret += 3;
		}
		ret += Mathf.Sqrt(Mathf.InverseLerp(0,90,f))*16;
		ret *= sign;
		return ret;
	}
}
