/*
 * Runs a spring-like bubble from the calibrated accelerometer. Each physics step pushes the body
 * opposite the reading and pulls it back toward its start with a quadratic-plus-linear force. It
 * also adds a velocity term scaled by resist. The scale stretches with acceleration, and Update
 * points the object away from its start while the sprite stays at 180 degrees.
 */
using UnityEngine;

public class BubbleRound : MonoBehaviour
{
    public float antiForce;
    public float constAntiForce;
    public float fMax;
    public float resist;
    public Transform sprite;

    float maxSkale = 1.2f;
    Rigidbody2D body;
    Vector2 startPos;


    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        startPos = transform.position;
    }

    private void FixedUpdate()
    {
        Vector3 acc = AccelerometerQueue.curAcc(true) * (-1.0f);
        acc.z = 0;
        Vector3 pos = transform.position;

        // Lerp clamps t, so any magnitude of 1 or more gives the full 1.2 stretch; y takes the
        // inverse, so x times y stays 1.
        float s = Mathf.Lerp(1, maxSkale, acc.magnitude);
        transform.localScale = new Vector3(s, 1 / s, 1);

        // Scaling keeps the direction and limits the length to fMax, so each component is already
        // within the per-axis clamp below.
        if (acc.magnitude > fMax)
            acc *= fMax / acc.magnitude;

        body.AddForce(new Vector2(Mathf.Clamp(acc.x, -fMax, fMax), Mathf.Clamp(acc.y, -fMax, fMax)));

        Vector2 fromStart = new Vector2(pos.x - startPos.x, pos.y - startPos.y);
        float fromStartMagnitude = antiForce * fromStart.magnitude;
        // With d the distance from start, the factor is (antiForce·d)²·sign + constAntiForce·d;
        // e.g. antiForce 2, constAntiForce 1, d 0.5 gives 1 + 0.5 = 1.5 times the offset.
        fromStartMagnitude = Mathf.Pow(fromStartMagnitude, 2) * Mathf.Sign(fromStartMagnitude) + constAntiForce * fromStart.magnitude;
        body.AddForce(fromStartMagnitude * fromStart);

        Vector2 spead = body.velocity;
        // Speed times resist times velocity; the sign of resist decides whether this pushes along
        // or against the motion.
        body.AddForce(spead.magnitude * resist * spead);
    }
    void Update()
    {
        float angle = Vector2.Angle(Vector2.up, (Vector2)transform.position - startPos) * Mathf.Sign(transform.position.x - startPos.x);
        transform.eulerAngles = new Vector3(0, 0, -angle);
        // Sets the sprite's world rotation, so it stays at 180 whatever the parent's rotation.
        sprite.eulerAngles = new Vector3(0, 0, 180);
    }

}
