/*
 * Keeps in PlayerPrefs the number of saved readings, which is also the index of the next slot.
 * save stores the preview paper's struct in that slot and adds it to Clipboard. yesBut resets the
 * counter and empties Clipboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveManager : MonoBehaviour {
	public static SaveManager Instance;
	public PiecePaper paper;
	public Level level1;
	public Level level2;
	public LevelRound level3;
	public ArrowDirection arrow;
	public int lastSave;
	public InputField inputField;
	public GameObject buttons;

	private string key = "last_save";
	// Use this for initialization
	void Awake(){
		Instance = this;
		lastSave = PlayerPrefs.GetInt(key,0);
	}
	public void setPaper(){
		inputField.text = string.Empty;
		paper.setPaper(new SaveStruct(level1.getVar(true),level2.getVar(true),level3.getVar(),arrow.getRot(),System.DateTime.Now,string.Empty));
	}
	public void save(){
		// The angles come from setPaper, which runs when the save panel opens, so only the note is
		// taken at save time.
		SaveStruct ss = paper.myStruct;
		ss.text = inputField.text;
		SaveStruct.saveStruct(ss,lastSave);
		++lastSave;
		PlayerPrefs.SetInt(key,lastSave);
		// adding paper to clipboard
		Clipboard.Instance.addPaper();
	}
	public void trashBut(){
		buttons.SetActive(!buttons.activeSelf);
	}
	public void noBut(){
		buttons.SetActive(false);
	}
	public void yesBut(){
		noBut();
		PlayerPrefs.DeleteKey(key);
		lastSave = 0;
		Clipboard.Instance.delete();
	}
}
