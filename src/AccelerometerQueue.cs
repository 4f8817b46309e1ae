/*
 * Collects accelerometer events into a queue and averages them each frame into a smoothed reading
 * in curAccVec. It also produces a rotated copy in curProAccVec, using the calibration angles and
 * saved side from CalibrationTutorial. curAcc chooses which of the two readings callers get. The
 * queue is trimmed from its oldest end once the summed deltaTime passes a time window, so the
 * average covers roughly that window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AccelerometerQueue : MonoBehaviour
{
    public Vector3 testAccNew;

    /// <summary>
    /// Returns the rotated reading only when p is true, CamerasControler.Instance.lastPro is set
    /// and the game is not running in the editor; in every other case it returns the plain average.
    /// </summary>
    public static Vector3 curAcc(bool p)
    {
        if (CamerasControler.Instance.lastPro && !Application.isEditor && p)
            return curProAccVec;
        else
            return curAccVec;
    }
    /// <summary>
    /// Both readings stay at Vector3.up until the first Update that has queued events.
    /// </summary>
    public static Vector3 curAccVec = Vector3.up;
    public static Vector3 curProAccVec = Vector3.up;
    // Queue of all events between two frames.
    Queue<AccelerationEvent> events;
    private float calcTime = 0.4f;

    void Start()
    {
        events = new Queue<AccelerationEvent>();
    }

    void Update()
    {
        // Enqueue all events.
        if (Input.accelerationEventCount > 0)
        {
            foreach (AccelerationEvent evt in Input.accelerationEvents)
            {
                if (Application.isEditor)
                    events.Enqueue(evt);
                else
                    events.Enqueue(evt);
            }
        }
        // With no event queued yet, the last readings stay.
        if (events.Count == 0)
            return;
        // Calculate the average acceleration.
        Vector3 accAver = Vector3.zero;
        // Add up all recorded values.
        float time = 0;
        // In the editor every queued event adds testAccNew instead of its real reading, so the
        // average equals testAccNew.
        foreach (AccelerationEvent evt in events)
        {
            if (Application.isEditor)
                accAver += testAccNew;
            else
                accAver += evt.acceleration;
            // time sums deltaTime over every queued event, including events kept from earlier
            // frames.
            time += evt.deltaTime;
        }
        // Get the average.
        accAver /= events.Count;

        curAccVec = accAver;

        // Negating all angles and then flipping y back inverts only x and z; sides 0 and 3 invert
        // z again, e.g. calibration (1,2,3) with side 0 gives Euler (-1,2,3).
        Vector3 accProAver = -CalibrationTutorial.calibrationAngle;
        accProAver.y = -accProAver.y;
        // getSavedSide returns 7 when no side is stored, and then z stays negated.
        int sc = CalibrationTutorial.Instance.getSavedSide();
        if (sc == 0 || sc == 3)
            accProAver.z = -accProAver.z;
        accProAver = Quaternion.Euler(accProAver) * curAccVec;
        curProAccVec = accProAver;

        // Reduce queue to the averaging time.
        reduceEvents(time);
    }

    public bool isSameEvent(AccelerationEvent ae1, AccelerationEvent ae2)
    {
        if (ae1.acceleration == ae2.acceleration && ae1.deltaTime == ae2.deltaTime)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Drops the oldest event and recurses with t reduced by its deltaTime, until t fits the window
    /// (Settings getCalc under lastPro, else 0.4) or one event is left; e.g. t 0.5, events of 0.05
    /// each: two are dropped, reaching 0.4.
    /// </summary>
    public void reduceEvents(float t)
    {
        if (t > (CamerasControler.Instance.lastPro ? Settings.Instance.getCalc() : calcTime) && events.Count > 1)
        {
            AccelerationEvent now = events.Dequeue();
            reduceEvents(t - now.deltaTime);
        }
    }
}
