/*
 * Keeps two settings in PlayerPrefs: a slider and a "second" toggle. The slider is stored as its
 * raw 0 to 1 value and mapped through a lerp to the range 0.3 to 1.0, both for the Text labels and
 * for getCalc. The toggle is stored as 1 or 0. checkSeceond enables the second button only when
 * CamerasControler reports lastPro and the toggle is saved as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

    public static Settings Instance;
    public Slider slider;
    public Button secondBut;
    public ToggleAnimations secondAnim;
    public Text[] calcText;
    private float minCalc = 0.3f, maxCalc = 1.0f;
    /// <summary>
    /// The leading space is part of the stored key, and loading and saving must use the identical
    /// string.
    /// </summary>
    private string calcKey = " calculating_key", secondKey = "second_key";
    private bool firstEnable = true;

    void Awake () {
        Instance = this;
        slider.value = loadCalc();
        displayCalc();
    }

    void Start () {
    
    }

    /// <summary>
    /// The saved toggle state is pushed to the animation only on the first call; later calls do
    /// nothing.
    /// </summary>
    public void onEnable() {
        if(firstEnable) {
            secondAnim.setToggle(loadSecond());
            firstEnable = false;
        }
    }

    public void checkSeceond() {
        secondBut.interactable = CamerasControler.Instance.lastPro && loadSecond();
    }
    void Update () {
    
    }

    public void onSecondChange(bool isOn) {
        saveSecond(isOn);
        secondAnim.onChange(isOn);
    }
    public void onCalcChange() {
        saveCalc();
        displayCalc();
    }

    private void displayCalc() {
        foreach(Text t in calcText)
            t.text = valueToCalc(slider.value).ToString("F2");
    }

    public float getCalc() {
        return valueToCalc(slider.value);
    }

    /// <summary>
    /// Maps the raw slider value into the range. With the default 0.14 this gives 0.3 + 0.7 × 0.14
    /// = 0.398, which displays as "0.40".
    /// </summary>
    private float valueToCalc(float value) {
        return Mathf.Lerp(minCalc, maxCalc, value);
    }

    private void saveCalc() {
        PlayerPrefs.SetFloat(calcKey, slider.value);
    }

    private float loadCalc() {
        // 0.14 is the raw slider position used when nothing has been saved, not the mapped value.
        return PlayerPrefs.GetFloat(calcKey, 0.14f);
    }

    private void saveSecond(bool isOn) {
        PlayerPrefs.SetInt(secondKey, isOn ? 1 : 0);
    }

    private bool loadSecond() {
        return PlayerPrefs.GetInt(secondKey, 0) == 1;
    }
}
