/*
 * A plain stand-in for Unity, written from the scripts' calls: the console, game time, waits,
 * input that the host sets, the application, the inspector's attributes and UI placeholders.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
        // There is no renderer: lines are not drawn.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime => 0.02f;
    }

    public class YieldInstruction
    {
        internal readonly float seconds;
        internal YieldInstruction(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds) : base(seconds) { }
    }

    /// <summary>Waits in game time, which the host paces to real time.</summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    /// <summary>What the host sets: axes are held until changed; a key or a click is down for one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool clicked;

        public static Vector3 mousePosition { get; private set; }
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void PressKey(KeyCode key) { keys.Add(key); }

        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            clicked = true;
        }

        internal static void EndFrame()
        {
            keys.Clear();
            clicked = false;
        }

        internal static void Reset()
        {
            EndFrame();
            axes.Clear();
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, WebGLPlayer }

    public static class Application
    {
        /// <summary>Host: a desktop player and no page address unless set.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string absoluteURL = "";
        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class PropertyAttribute : Attribute { }

    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public struct LayerMask
    {
        public int value;
    }

    /// <summary>A named blank placeholder: there is no art.</summary>
    public class Sprite : Object { }

    public class Canvas : Behaviour { }
}
