/*
 * Shows saved readings as a scrolling column of PiecePaper rows, newest at the top, and reads the
 * number of saves from SaveManager.lastSave. Init loads up to begin of the newest saves. Update
 * adds up to adding older ones whenever the scrollbar drops below barrier, and addPaper puts a
 * fresh save on top. Count tracks the rows built, and setting it also resizes the content to h per
 * row.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clipboard : MonoBehaviour {
	public static Clipboard Instance;
	public GameObject paperPrefab;
	public GameObject emptyPrefab;
	public Transform container;
	public Scrollbar scroll;
	public RectTransform content;
	private int count;
	private int Count{
		set{
			count = value;
			content.sizeDelta = new Vector2(0,h*Count);
		}
		get{
			return count;
		}
	}
	private float h = 64;
	private int begin = 15;
	private int adding = 5;
	float barrier = 0.1f;

	void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		Init();
	}
	public void Init(){
		Vector3 pos = new Vector3(0,0,0);
		int n = SaveManager.Instance.lastSave;
		// With lastSave 20, indexes 19 down to 5 are loaded at y 0, -64, … -896.
		for(int i = n-1; i >= 0; --i){
			GameObject go = Instantiate(paperPrefab,pos,Quaternion.identity) as GameObject;
			PiecePaper p = go.GetComponent<PiecePaper>();
			p.transform.SetParent(container);
			p.transform.localScale = Vector3.one;
			p.transform.localPosition = pos;
			p.setPaper(SaveStruct.loadStruct(i));
			p.setText();
			Count++;
			pos.y -= h;
			if(Count >= begin){
				break;
			}
		}
	}

	public void addPaper(){
		// Moves the container down one row and places the new row one row higher in local space,
		// so it lands where the top was and the older rows shift down.
		Vector3 pos = container.localPosition;
		pos.y -= h;
		container.localPosition = pos;
		GameObject go = Instantiate(paperPrefab,pos,Quaternion.identity) as GameObject;
		PiecePaper p = go.GetComponent<PiecePaper>();
		p.transform.SetParent(container);
		p.transform.localScale = Vector3.one;
		pos.y = -pos.y;
		p.transform.localPosition = pos;
		p.setPaper(SaveStruct.loadStruct(SaveManager.Instance.lastSave-1));
		p.setText();
		Count++;
	}
	// Update is called once per frame
	void Update () {
		if(scroll.value < barrier){
			int n = SaveManager.Instance.lastSave;
			if(n > Count){
				// The unloaded saves are indexes 0 to diff-1; with 20 saves and 15 rows, indexes 4
				// down to 0 are loaded. Subtracting the container offset left by addPaper keeps
				// each new row directly below the last one.
				int diff = n - Count;
				for(int i = diff-1; i >= 0 && i >= diff-adding; --i){
					PiecePaper p = Instantiate(paperPrefab).GetComponent<PiecePaper>();
					p.transform.SetParent(container);
					p.transform.localScale = Vector3.one;
					p.transform.localPosition = new Vector3(0,-Count*h - container.localPosition.y,0);
					p.setPaper(SaveStruct.loadStruct(i));
					p.setText();
					Count++;
				}
			}
		}
	}
	/// <summary>
	/// DestroyImmediate runs backwards so the child indices still to be visited do not shift, and
	/// the list is empty in the same frame. The container goes back to the top, where Init starts.
	/// </summary>
	public void delete(){
		for(int i = container.childCount - 1; i >= 0; --i){
			DestroyImmediate(container.GetChild(i).gameObject);
		}
		Count = 0;
		container.localPosition = new Vector3(container.localPosition.x,0,container.localPosition.z);
	}
}
