// Stand-in for the Unity engine's static services (not Unity itself): time, saved preferences,
// input, the application, the cursor, the device and the log. The host sets input with
// Input.SetButton, Input.Click and Input.touchCount.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>Kept for the process; a missing key reads as 0, 0 or "".</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Input
    {
        // Each held button and each click, with the frame it went down in.
        static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();
        static readonly Dictionary<int, int> clicks = new Dictionary<int, int>();
        public static int touchCount;

        public static bool GetButton(string name) => buttons.ContainsKey(name);
        public static bool GetButtonDown(string name) => buttons.TryGetValue(name, out int f) && f == Engine.frame;
        public static bool GetMouseButtonDown(int button) => clicks.TryGetValue(button, out int f) && f == Engine.frame;

        /// <summary>Holds or releases a button; a new hold is down in the next frame.</summary>
        public static void SetButton(string name, bool held)
        {
            if (!held)
                buttons.Remove(name);
            else if (!buttons.ContainsKey(name))
                buttons[name] = Engine.frame + 1;
        }

        /// <summary>A click of that mouse button, down in the next frame.</summary>
        public static void Click(int button) => clicks[button] = Engine.frame + 1;

        internal static void Reset()
        {
            buttons.Clear();
            clicks.Clear();
            touchCount = 0;
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>The version that the calling game's build file sets.</summary>
        public static string version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Assembly.GetCallingAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0];
        }

        public static void Quit() => quitRequested = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    /// <summary>The device is not rebuilt: vibrating does nothing.</summary>
    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}
