/*
 * Drives the game from the console: Main builds the scenes through Scenes.Start, then hands each
 * input line to Run until a quit. Run turns one command into a series of Frame calls, and each
 * call gives Player.Frame the mouse position, button and Escape state for one frame. Positions are
 * typed from the top left and flipped to Input's bottom-left origin in Frame. Frame also keeps
 * them in sMouseX and sMouseY, so later key, wait and trailing frames leave the pointer where the
 * last command put it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Starts the game and runs its frames from typed commands, one a line.
public static class Program
{
    const string Usage = "commands: click X Y | drag X1 Y1 X2 Y2 | key Escape | wait SECONDS | screen | quit  (pixels from the top left)";

    /// <summary>
    /// The last mouse position in top-left pixels; it starts at (0, 0).
    /// </summary>
    static float sMouseX, sMouseY;

    public static void Main()
    {
        Scenes.Start("PlayerPrefs.txt");
        Console.WriteLine(Usage);
        string aLine;
        // The quit check comes before the read, so no line is taken after the game asks to quit;
        // end of input (null) also ends the loop.
        while (!Player.QuitRequested && (aLine = Console.ReadLine()) != null && Run(aLine))
        {
        }
    }

    // Runs one command's frames, then one frame more so that what it started shows; false on quit.
    public static bool Run(string line)
    {
        string[] aWords = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A word that is not a number becomes NaN so the check below can refuse it; "click 10 x"
        // gives [10, NaN].
        float[] aNumbers = aWords.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        string aCommand = aWords.Length == 0 ? string.Empty : aWords[0];
        // Numbers each command needs: key, screen and quit need none, and extra numbers are
        // ignored.
        int aNeeded = aCommand == "click" ? 2 : aCommand == "drag" ? 4 : aCommand == "wait" ? 1 : 0;
        // "drag 1 2 3" has 3 numbers where 4 are needed, so only the usage is printed and no frame
        // runs.
        if (aNumbers.Length < aNeeded || aNumbers.Take(aNeeded).Any(float.IsNaN))
        {
            Console.WriteLine(Usage);
            return true;
        }
        switch (aCommand)
        {
            case "click":
                // A pressed frame, then a released frame at the same point; GUI.Button answers on
                // the release.
                Frame(aNumbers[0], aNumbers[1], true, false);
                Frame(aNumbers[0], aNumbers[1], false, false);
                break;
            case "drag":
                // Eleven pressed frames from start to end inclusive; "drag 0 0 100 50" is at (30,
                // 15) when i is 3.
                for (int i = 0; i <= 10; i++)
                {
                    Frame(aNumbers[0] + (aNumbers[2] - aNumbers[0]) * i / 10, aNumbers[1] + (aNumbers[3] - aNumbers[1]) * i / 10, true, false);
                }
                Frame(aNumbers[2], aNumbers[3], false, false);
                break;
            case "key":
                if (aWords.Length < 2 || aWords[1] != "Escape")
                {
                    Console.WriteLine("only key Escape is known");
                    return true;
                }
                // One frame with Escape set and the button up, at the current pointer.
                Frame(sMouseX, sMouseY, false, true);
                break;
            case "wait":
                // With a step of 0.1 s, "wait 0.25" gives 2.5, which Math.Round takes to the even
                // 2, so two frames run.
                for (int i = 0; i < Math.Round(aNumbers[0] / Player.Step); i++)
                {
                    Frame(sMouseX, sMouseY, false, false);
                }
                break;
            case "screen":
                // Returns before the trailing frame, so printing never moves the game on.
                PrintScreen();
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine(Usage);
                return true;
        }
        Frame(sMouseX, sMouseY, false, false);
        return true;
    }

    static void Frame(float x, float y, bool button, bool escape)
    {
        sMouseX = x;
        sMouseY = y;
        // Input counts y from the bottom, so on a 768-pixel screen y 100 becomes 668.
        Player.Frame(new Vector3(x, Screen.height - y, 0), button, escape);
    }

    // What the last frame's OnGUI drew, then the objects whose renderer is on.
    static void PrintScreen()
    {
        Console.WriteLine("GUI (pixels from the top left):");
        foreach (Drawn aDrawn in Player.Drawn)
        {
            Console.WriteLine("  " + aDrawn);
        }
        Console.WriteLine("objects (world position, screen pixels, z rotation, texture):");
        Camera aCamera = Camera.main;
        // Pixels per world unit of the orthographic view: a 768-pixel height and an
        // orthographicSize of 5 give 76.8.
        float aPixels = Screen.height / (2 * aCamera.orthographicSize);
        foreach (GameObject aObject in Player.Shown)
        {
            Vector3 aPosition = aObject.transform.position;
            // An object at the camera's x and y lands at the screen centre; y is flipped to match
            // the GUI's top-left pixels.
            float aX = Screen.width / 2f + (aPosition.x - aCamera.transform.position.x) * aPixels;
            float aY = Screen.height / 2f - (aPosition.y - aCamera.transform.position.y) * aPixels;
            Texture aTexture = aObject.renderer.material.mainTexture;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1} ({2:0}, {3:0}) rot {4:0} {5}", aObject.name, aPosition, aX, aY,
                aObject.transform.rotation.eulerAngles.z, aTexture == null ? "-" : aTexture.name));
        }
    }
}
