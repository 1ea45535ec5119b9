// A plain stand-in for the Unity engine's API, not the engine: keys, frame time, screen and log. The
// host says which keys are held in each frame with Input.SetKeys and sets Time.deltaTime.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, E, F, S, W, Space }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> previous = new HashSet<KeyCode>();

        public static void SetKeys(params KeyCode[] keys)
        {
            previous = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => previous.Contains(key) && !held.Contains(key);
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyUp(string name) => GetKeyUp(Enum.Parse<KeyCode>(name, true));

        /// <summary>
        /// Returns -1, 0 or 1 at once from the held keys, unlike Unity's default axes, which ease
        /// toward the value and also read the arrow keys.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
                case "Vertical": return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public static class Screen
    {
        public static int height { get; set; } = 1080;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
