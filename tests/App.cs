using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The app as the start builds and runs it, with the prefs in memory.
/// </summary>
static class App
{
    public static void Start(Action beforeFirstFrame = null)
    {
        Scene.Build(null);
        if (beforeFirstFrame != null)
            beforeFirstFrame();
        Scene.Frame();
    }

    public static T Get<T>(string path) where T : class
    {
        return Scene.Find(path).GetComponent<T>();
    }

    public static bool Shown(string path)
    {
        return Scene.Find(path).activeInHierarchy;
    }

    /// <summary>
    /// The test's own purchase of good 0: the store stand-in never sells it.
    /// </summary>
    public static void Buy()
    {
        StoreInventory.GiveItem(StoreInfo.Goods[0].ItemId, 1);
    }

    /// <summary>
    /// The video that gives a day of premium was watched at this local time.
    /// </summary>
    public static void Watched(DateTime at)
    {
        foreach ((string key, int value) in new (string, int)[] { ("y", at.Year), ("m", at.Month), ("d", at.Day), ("h", at.Hour), ("min", at.Minute), ("s", at.Second) })
            PlayerPrefs.SetInt("video_key" + key, value);
    }

    /// <summary>
    /// A tap that opens or closes a panel, and the fade behind it.
    /// </summary>
    public static void Open(string button)
    {
        Scene.Click(button);
        Scene.Wait(0.5f);
    }

    public static void Tilt(float x, float y, float z, float seconds = 1)
    {
        Engine.acceleration = new Vector3(x, y, z);
        Scene.Wait(seconds);
    }

    /// <summary>
    /// START or NEXT, the 4 s measurement and the delays of the step after it.
    /// </summary>
    public static void Measure()
    {
        Scene.Click("pack/button");
        Scene.Wait(5.5f);
    }

    /// <summary>
    /// The guided calibration of a premium user on a sloping table with a sensor that leans by
    /// (0.01, 0.01) g: flat, turned by 180°, on an edge and on the opposite edge.
    /// </summary>
    public static void Calibrate(Vector3 edge, Vector3 opposite)
    {
        Buy();
        Open("calibrationBut");
        Tilt(0.02f, 0.03f, -0.9995f);
        Measure();
        Tilt(0, -0.01f, -0.9999f);
        Measure();
        Tilt(edge.x, edge.y, edge.z);
        Measure();
        Tilt(opposite.x, opposite.y, opposite.z);
        Measure();
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
