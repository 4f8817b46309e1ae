/*
 * Classifies the accelerometer direction as one of the five orient vectors when within 25°, or as
 * 5 for none. The result is published in curOrientation only after the same direction has held for
 * more than 0.08 s.
 */
using UnityEngine;

public class PhoneOrientation : MonoBehaviour {
	private const float time = 0.08f;
	public static int curOrientation = 0;
	private int chergingOrient;
	private float buf;

	private Vector3[] orient = new Vector3[]{
		new Vector3(0,1,0),
		new Vector3(1,0,0),
		new Vector3(0,-1,0),
		new Vector3(-1,0,0),
		new Vector3(0,0,-1),
	};
	void Awake(){
	}
	// Update is called once per frame
	void Update () {
		int dir = curDir();
		if(dir != chergingOrient){
			buf = 0;
		}
		chergingOrient = dir;
		buf += Time.deltaTime;
		if(buf > time){
			buf = 0;
			curOrientation = dir;
		}
	}
	private int curDir(){
		for(int i = 0; i < orient.Length; ++i){
			if(Vector3.Angle(orient[i],AccelerometerQueue.curAcc(false)) < 25){
				return i;
			}
		}
		return 5;
	}
}
