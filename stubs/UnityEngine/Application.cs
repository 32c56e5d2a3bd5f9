// Stand-in for Unity's Application, Time, Screen, SystemInfo, Input and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsWebPlayer, WindowsEditor,
        IPhonePlayer, Android, WP8Player
    }

    public static class Application
    {
        /// <summary>The game's target device.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>The folder PlayerPrefs and saved files live in; the host sets it.</summary>
        public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
        public static string dataPath = AppContext.BaseDirectory;
        public static string loadedLevelName = string.Empty;
        public static bool isQuitting;
        /// <summary>The pages the game asked the device to open.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static void LoadLevel(string name) { Engine.QueueScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueScene(name); }
        /// <summary>
        /// Records the address and logs it without opening a page, unlike Unity, which hands the
        /// address to the device.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only sets isQuitting; the program keeps running, unlike Unity, which shuts the player
        /// down.
        /// </summary>
        public static void Quit() { isQuitting = true; }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 that the host may overwrite, unlike Unity, which reports the real
        /// screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "device-" + Environment.MachineName;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Touches and mouse state for the current frame, set by the host or a test.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;
        public static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
    }

    public static class Debug
    {
        /// <summary>Every line logged, in order.</summary>
        public static readonly List<string> lines = new List<string>();
        public static bool echo = true;

        static void Write(string kind, object message)
        {
            string line = kind + message;
            lock (lines) lines.Add(line);
            if (echo) Console.Error.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("warning: ", message); }
        public static void LogError(object message) { Write("error: ", message); }
        public static void LogException(Exception e) { Write("exception: ", e); }
    }
}
