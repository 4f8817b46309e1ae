/*
 * Draws a top-left Reset button that deletes all PlayerPrefs.
 */
using UnityEngine;

public class Reseter : MonoBehaviour {

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,50,20),"Reset")){
			PlayerPrefs.DeleteAll();
		}
	}
}
