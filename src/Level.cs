using UnityEngine;

public class Level : MonoBehaviour {
	public Vector3 myVector;
	public TextMesh degrees;
	
	// Update is called once per frame
	void Update () {
		degrees.text = getVar(true).ToString("F1")+"°";
	}
	/// <summary>
	/// Gives the tilt from the level plane: 90 degrees between the axis and gravity reads as 0,
	/// with a sign for the side.
	/// </summary>
	public float getVar(bool p){
		return Vector3.Angle(myVector,AccelerometerQueue.curAcc(p))-90;
	}
}
