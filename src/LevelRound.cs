/*
 * Shows the tilt between myVector and the accelerometer, and hides components while the tilt is
 * under 0.11°.
 */
using UnityEngine;

public class LevelRound : MonoBehaviour {
	public Vector3 myVector;
	public TextMesh degrees;
	public Transform[] components;

	// Update is called once per frame
	void Update () {
		float var = getVar();
		degrees.text = var.ToString("F1")+"°";
		bool setActive = true;
		if(var < 0.11)
			setActive = false;
		foreach(Transform t in components){
			t.gameObject.SetActive(setActive);
		}
	}
	public float getVar(){
		float var = Vector3.Angle(myVector, AccelerometerQueue.curAcc(true));
		// Folds angles past 90 back, so 170° reads as 10°.
		if(var > 90)
			var = 180 - var;
		return var;
	}
}
