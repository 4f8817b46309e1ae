/*
 * Moves two side objects toward the screen edges. Start measures how far each world-space screen
 * edge lies from xl or xr and remembers the starting positions. setEndPos shifts each side by that
 * offset, and setStartPos restores the remembered positions.
 */
using UnityEngine;

public class BordSetter: MonoBehaviour
{
    public static BordSetter Instance;
    public Transform leftSide;
    public Transform rightSide;
    public float xl;
    public float xr;
    Vector3 spl;
    Vector3 spr;
    float ld;
    float rd;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // E.g. a left edge at x -5 with xl -4 gives ld -1, so the left side moves one unit left.
        ld = Camera.main.ScreenToWorldPoint(new Vector3(0, 0)).x - xl;
        rd = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0)).x - xr;

        spl = leftSide.position;
        spr = rightSide.position;

        setEndPos();
    }

    public void setEndPos()
    {
        Vector3 p = spl;
        p.x += ld;
        leftSide.position = p;

        p = spr;
        p.x += rd;
        rightSide.position = p;
    }

    public void setStartPos()
    {
        leftSide.position = spl;
        rightSide.position = spr;
    }
}
