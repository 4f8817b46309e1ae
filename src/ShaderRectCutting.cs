/*
 * Each frame sets cutting and fading parameters on the bubble renderer's material along one axis
 * (0, 1 or 2). The bounds _lB/_hB (± border) and fade limits _lF/_hF (± fader) are set once from
 * this object's position on the first update. After that, only the bubble's progress values _lP
 * and _hP follow its position.
 */
using UnityEngine;

public class ShaderRectCutting : MonoBehaviour {
    public Renderer bubble;
    public int axis;
    public float border, fader, r;
    private float lF, hF;
    private bool firstUpdate = true;

	void Start () {

    }
	
    void Update () {
        setShader();

    }

    private void setShader() {
        float val = transform.position[axis];

        Material mat;
        // In the editor outside play mode it edits sharedMaterial, because .material would create
        // a per-renderer copy.
        if (Application.isEditor && !Application.isPlaying)
            mat = bubble.sharedMaterial;
        else
            mat = bubble.material;

        if (firstUpdate) {
            mat.SetFloat("_lB", val - border);
            mat.SetFloat("_hB", val + border);

            lF = val - fader;
            hF = val + fader;
            mat.SetFloat("_lF", lF);
            mat.SetFloat("_hF", hF);
            mat.SetInt("_a", axis);

            firstUpdate = false;
        }

        val = bubble.transform.position[axis];
        // Example: lF = -1, hF = 1, r = 2 and the bubble at 0 give lP = (1 − 0.5) × 0.5 = 0.25 and
        // hP = 0.5 × 0.5 + 0.5 = 0.75. r must be non-zero.
        float lP = (1 - (val - lF) / r) * 0.5f, hP = ((hF - val) / r * 0.5f) + 0.5f;
        mat.SetFloat("_lP", lP);
        mat.SetFloat("_hP", hP);

    }
}
