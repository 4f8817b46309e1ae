/*
 * Rotates the object about z each frame to follow the calibrated reading; getRot gives 180 minus
 * the signed angle from up, e.g. (1,0) gives 90.
 */
using UnityEngine;

public class ArrowDirection: MonoBehaviour
{
    void Update()
    {
        transform.eulerAngles = new Vector3(0, 0, getRot());
    }
    public float getRot()
    {
        Vector3 v = AccelerometerQueue.curAcc(true);
        float f = 180 - Vector2.Angle(new Vector2(0, 1), v) * Mathf.Sign(AccelerometerQueue.curAcc(true).x);
        return f;
    }
}
