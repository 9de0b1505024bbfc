// Stand-in of the Unity engine (Unity 4 API): immediate-mode GUI, input, screen, time, log and
// application. Not Unity's code; the GUI draws nothing and records what it would draw.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    // One thing OnGUI drew: a button (with its label and background) or a texture.
    public class Drawn
    {
        public string kind;
        public Rect rect;
        public string label;
        public Texture texture;

        public override string ToString()
        {
            return kind + " " + rect + (label == null ? string.Empty : " \"" + label + "\"") + " " + (texture == null ? "-" : texture.name);
        }
    }

    public static class GUI
    {
        static readonly Stack<(float, float, Rect)> sGroups = new Stack<(float, float, Rect)>();

        public static Matrix4x4 matrix { get; set; }

        internal static void BeginFrame()
        {
            sGroups.Clear();
            sGroups.Push((0, 0, new Rect(0, 0, Screen.width, Screen.height)));
            Player.sDrawn.Clear();
        }

        // What lies inside the current group is recorded in screen pixels; what the group clips away
        // is not on screen and is left out.
        static Rect Place(string kind, Rect position, string label, Texture texture)
        {
            Rect aRect = Offset(position);
            if (aRect.Overlaps(sGroups.Peek().Item3))
            {
                Player.sDrawn.Add(new Drawn { kind = kind, rect = aRect, label = label, texture = texture });
            }
            return aRect;
        }

        static Rect Offset(Rect position)
        {
            (float aX, float aY, Rect aClip) = sGroups.Peek();
            return new Rect(position.x + aX, position.y + aY, position.width, position.height);
        }

        // True on the frame the mouse button is released inside the button and the group.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect aRect = Place("button", position, text, style.normal.background);
            float aX = Input.mousePosition.x, aY = Screen.height - Input.mousePosition.y;
            return Input.GetMouseButtonUp(0) && aRect.Contains(aX, aY) && sGroups.Peek().Item3.Contains(aX, aY);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Place("texture", position, null, image);
        }

        public static void BeginGroup(Rect position)
        {
            Rect aRect = Offset(position);
            Rect aClip = sGroups.Peek().Item3;
            float aLeft = Math.Max(aRect.x, aClip.x), aTop = Math.Max(aRect.y, aClip.y);
            float aRight = Math.Min(aRect.x + aRect.width, aClip.x + aClip.width), aBottom = Math.Min(aRect.y + aRect.height, aClip.y + aClip.height);
            sGroups.Push((aRect.x, aRect.y, new Rect(aLeft, aTop, Math.Max(0, aRight - aLeft), Math.Max(0, aBottom - aTop))));
        }

        public static void EndGroup()
        {
            sGroups.Pop();
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    // The state the host sets for the frame; the mouse counts pixels from the bottom left.
    public static class Input
    {
        internal static bool sButton, sLastButton, sEscape;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) { return button == 0 && sButton; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && sButton && !sLastButton; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !sButton && sLastButton; }
        public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && sEscape; }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    // One fixed step a frame.
    public static class Time
    {
        public static float deltaTime { get { return Player.Step; } }
        public static float smoothDeltaTime { get { return Player.Step; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        internal static string sLevelToLoad;
        internal static bool sQuit;

        // At the end of the frame every object goes and the named scene is built.
        public static void LoadLevel(string name)
        {
            sLevelToLoad = name;
        }

        public static void Quit()
        {
            Debug.Log("application quit");
            sQuit = true;
        }
    }
}
