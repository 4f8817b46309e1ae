/*
 * Gives a bubble a push opposite the calibrated accelerometer. The push is clamped per axis, and
 * the pull back toward the start is computed separately for x and y with their own coefficients.
 * The scale stretches along the stronger axis by the difference of the two absolute components.
 */
using UnityEngine;

public class BubbleSquare : MonoBehaviour
{
    public Vector2 antiForce;
    public Vector2 constAntiForce;
    public float fMax;

    float maxSkale = 1.2f;
    Rigidbody2D body;
    Vector2 startPos;

    void Start()
    {

        body = GetComponent<Rigidbody2D>();
        startPos = transform.position;
    }

    void FixedUpdate()
    {
        Vector3 acc = AccelerometerQueue.curAcc(true) * (-1.0f);
        Vector3 pos = transform.position;

        body.AddForce(new Vector2(Mathf.Clamp(acc.x, -fMax, fMax), Mathf.Clamp(acc.y, -fMax, fMax)));

        Vector2 fromStart = new Vector2(pos.x - startPos.x, pos.y - startPos.y);
        Vector2 fromStartMagnitude = new Vector2(antiForce.x * fromStart.x, antiForce.y * fromStart.y);
        // Each axis uses (k·dx)²·sign(k·dx) + c·dx; e.g. k 1, c 0, dx -0.5 gives -0.25.
        fromStartMagnitude = new Vector2(Mathf.Pow(fromStartMagnitude.x, 2) * Mathf.Sign(fromStartMagnitude.x) + constAntiForce.x * fromStart.x, Mathf.Pow(fromStartMagnitude.y, 2) * Mathf.Sign(fromStartMagnitude.y) + constAntiForce.y * fromStart.y);
        body.AddForce(fromStartMagnitude);
        bool xb = Mathf.Abs(acc.x) > Mathf.Abs(acc.y);
        // E.g. acc (0.6,0.2): the difference is 0.4, giving s 1.08; x dominates, so x scale is
        // 1/1.08 and y scale 1.08.
        float s = Mathf.Lerp(1, maxSkale, Mathf.Abs(Mathf.Abs(acc.x) - Mathf.Abs(acc.y)));
        if (xb)
            transform.localScale = new Vector3(1 / s, s, 1);
        else
            transform.localScale = new Vector3(s,1 / s, 1);
    }
}
