// The start: builds the scene and runs the player loop at 60 frames a second of game time on the
// commands typed one a line. The prefs live in PlayerPrefs.json in the working folder.
using System;
using System.Globalization;
using UnityEngine;

// Build reads the prefs and wires the scene without calling any behaviour; this first frame then
// runs Awake, OnEnable and Start before any command is read.
Scene.Build("PlayerPrefs.json");
Scene.Frame();
string line;
// Reading stops at the end of input or once a behaviour sets Engine.quit; either way End then
// sends OnApplicationQuit and writes the prefs file.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // At most three words are kept, so the last one keeps its inner spaces: "type inputField my
    // note" gives the text "my note", and "tilt 0.1 0 -1" gives "0 -1" as one word, which tilt
    // splits again.
    string[] word = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (word.Length == 0 ? "" : word[0])
        {
            case "":
                break;
            // The when clause guards all six input commands at once: while paused they are
            // refused, but tilt, wait, show and resume still run.
            case "click" or "hold" or "type" or "slide" or "scroll" or "back" when Engine.paused:
                Console.WriteLine("the app is paused: nothing happens");
                break;
            case "tilt":
                string[] g = word[2].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Engine.acceleration = new Vector3(Number(word[1]), Number(g[0]), Number(g[1]));
                break;
            case "wait":
                Scene.Wait(Number(word[1]));
                break;
            case "click":
                Scene.Click(word[1]);
                break;
            case "hold":
                Scene.Hold(word[1], Number(word[2]));
                break;
            case "type":
                Scene.Type(word[1], word.Length > 2 ? word[2] : "");
                break;
            case "slide":
                Scene.Slide(word[1], Number(word[2]));
                break;
            case "scroll":
                Scene.Scroll(word[1], Number(word[2]));
                break;
            case "back":
                Scene.Back();
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "show":
                Scene.Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
    catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
    {
        // Only a missing word or a number that does not parse lands here; the line is skipped and
        // the loop goes on.
        Console.WriteLine("cannot read: " + line);
    }
}
Engine.End();

static float Number(string text)
{
    // Invariant culture reads "0.5" the same on any machine, while "0,5" fails with
    // FormatException.
    return float.Parse(text, CultureInfo.InvariantCulture);
}
