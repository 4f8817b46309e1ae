/*
 * Plays the show or hide animation for the calibration instructions and writes the text of one
 * step into every Text in texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionDisplayer : MonoBehaviour {
	public Text[] texts;
	public Animation anim;
	private string showAnim = "ShowInstruction";
	private string hideAnim = "HideInstruction";
	private string[] stepsText = new string[]{
		"1. PUT YOUR DEVICE ON\nA FLAT SURFACE\nAND PRESS ' START '",
		"2. NOW ROTATE YOUR\nDEVICE BY 180°\nAND PRESS ' NEXT '",
		"3. PUT YOUR DEVICE ON ONE\nOF THE EDGES\nAND PRESS ' NEXT '",
		"4. NOW ROTATE YOUR\nDEVICE BY 180°\nAND PRESS ' NEXT '",
		"CONGRATULATIONS!\nYOU JUST CALIBRATED\nYOUR DEVICE"
	};
	/// <summary>
	/// i must be 0 to 4; step 4 is the closing message.
	/// </summary>
	public void show(int i){
		anim.Play(showAnim);
		foreach(Text t in texts){
			t.text = stepsText[i];
		}
	}
	public void hide(){
		anim.Play(hideAnim);
	}
}
