/*
 * At Start, also in edit mode, copies the inspector's sorting layer name and order onto this
 * object's Renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextLayer : MonoBehaviour {
    public string layer;
    public int order;
	// Use this for initialization
	void Start () {
        GetComponent<Renderer>().sortingLayerName = layer;
        GetComponent<Renderer>().sortingOrder = order;
    }
}
