/*
 * Shows exactly one entry in each of two RectTransform arrays, picked by CalibrationTutorial's
 * calibration number and saved side.
 */
using UnityEngine;

public class SecondButton : MonoBehaviour {

    public static SecondButton Instance;

    public RectTransform[] sides;
    public RectTransform[] number;

    void Awake () {
        Instance = this;
    }

    public void checkButton() {
        // The calibration number is one-based, so number 1 activates number[0].
        setInArray(number, CalibrationTutorial.Instance.getCalibNumber()-1);
        setInArray(sides, CalibrationTutorial.Instance.getSavedSide());
    }

    /// <summary>
    /// An index outside the array deactivates every entry.
    /// </summary>
    private void setInArray(RectTransform[] a, int n) {
        for(int i=0; i<a.Length; i++) {
            if(i == n)
                a[i].gameObject.SetActive(true);
            else
                a[i].gameObject.SetActive(false);
        }
    }
}
