// Plain stand-in for the Unity engine, which can't be had here: input set by the host each frame,
// the screen, the application, time, PlayerPrefs kept in memory, and the debug log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, IPhonePlayer, Android }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Set by the host each frame. As on a phone, the first touch also drives the mouse calls.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static bool mouseDown, mouseHeld, mouseUp;
        public static Vector3 mouse;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }

        public static Vector3 mousePosition { get { return touches.Length > 0 ? touches[0].position : mouse; } }

        public static bool GetMouseButton(int button)
        {
            // The button number is ignored, so every button reads as the one mouse or the first
            // touch; Unity reports each button on its own.
            return touches.Length > 0 ? touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled : mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return touches.Length > 0 ? touches[0].phase == TouchPhase.Began : mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return touches.Length > 0 ? touches[0].phase == TouchPhase.Ended : mouseUp;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis never set gives 0 here; Unity throws an ArgumentException for an axis not
            // defined in its input settings.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class iPhoneInput
    {
        public static Vector3 acceleration { get { return Input.acceleration; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes the host may overwrite; Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel;
        public static string loadedLevelName;
        public static bool quitting;

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }

        /// <summary>Recorded; nothing is opened.</summary>
        public static void OpenURL(string url) { Engine.Record("url " + url); }

        public static void Quit()
        {
            quitting = true;
            Engine.Record("quit");
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return saved.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { saved[key] = value; }

        public static void DeleteAll() { saved.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
            Engine.Record("log " + message);
        }
    }
}
