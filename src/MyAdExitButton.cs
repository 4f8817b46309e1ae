/*
 * Locks the ad's exit button for startTime seconds after setButton and counts down in countTxt,
 * then enables the button and shows exitImg.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAdExitButton : MonoBehaviour {
	public float startTime = 5;
	public Image exitImg;
	public Text[] countTxt;
	public Button exitButton;
	private float bufor;
	private bool counting;


	public void setButton(){
		bufor = startTime;
		counting = true;
		exitButton.interactable = false;
		exitImg.gameObject.SetActive(false);
		countTxt[0].gameObject.SetActive(true);
	}
	void Update(){
		if(counting){
			bufor -= Time.deltaTime;
			displayTime();

			if(bufor <= 0){
				exitButton.interactable = true;
				exitImg.gameObject.SetActive(true);
				countTxt[0].gameObject.SetActive(false);
				counting = false;
			}
		}
	}
	public void displayTime(){
		foreach(Text t in countTxt){
			// Truncating and adding one shows 5 with 4.3 s left, so a 5 s count reads 5 down to 1.
			t.text = ((int)bufor+1).ToString();
		}
	}
}
