// Stand-in for Unity's runtime services (UnityEngine): Time, Input, Screen, Application, Debug,
// PlayerPrefs and the script attributes, for running the game's scripts without Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        static float scaledDelta;
        static float unscaledDelta;
        static float scaledTime;
        static float unscaledTotal;
        static int frames;
        internal static bool inFixedStep;

        /// <summary>The frame's scaled time, or the fixed step inside FixedUpdate and physics.</summary>
        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : scaledDelta; }
        }

        public static float unscaledDeltaTime
        {
            get { return unscaledDelta; }
        }

        public static float time
        {
            // In this stub it is always the summed scaled frame time, even inside FixedUpdate,
            // where Unity returns the fixed-step time instead.
            get { return scaledTime; }
        }

        public static float realtimeSinceStartup
        {
            // In this stub it is the sum of the frame steps the host passes to Advance, not
            // wall-clock time as in Unity.
            get { return unscaledTotal; }
        }

        public static int frameCount
        {
            get { return frames; }
        }

        internal static void Advance(float dt)
        {
            frames++;
            unscaledDelta = dt;
            scaledDelta = dt * timeScale;
            unscaledTotal += dt;
            scaledTime += scaledDelta;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            scaledDelta = unscaledDelta = scaledTime = unscaledTotal = 0f;
            frames = 0;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    /// <summary>Input as the host sets it for the next frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly bool[] buttonsDown = new bool[3];
        internal static readonly bool[] buttonsHeld = new bool[3];
        internal static readonly bool[] buttonsUp = new bool[3];
        internal static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown[button];
        }

        public static bool GetMouseButton(int button)
        {
            return buttonsHeld[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return buttonsUp[button];
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            touches.Clear();
            Array.Clear(buttonsDown, 0, 3);
            Array.Clear(buttonsUp, 0, 3);
        }

        internal static void Clear()
        {
            EndFrame();
            Array.Clear(buttonsHeld, 0, 3);
            mousePosition = Vector3.zero;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, or set by the host, rather than read from the display as
        /// Unity does.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool isLoadingLevel
        {
            // Always false in this stub, whatever scene load is pending.
            get { return false; }
        }

        public static bool isShowingSplashScreen
        {
            // Always false in this stub.
            get { return false; }
        }

        internal static bool quitRequested;

        public static void Quit()
        {
            // In this stub it only sets a flag for the host to read, and the program keeps
            // running, unlike Unity's player, which quits.
            quitRequested = true;
        }
    }

    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        /// <summary>Where the log goes: the console, unless the host points it elsewhere.</summary>
        internal static Action<LogType, string> sink = (type, message) => Console.WriteLine(message);

        public static void Log(object message)
        {
            sink(LogType.Log, Format(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            sink(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            sink(LogType.Warning, Format(message));
        }

        public static void LogError(object message)
        {
            sink(LogType.Error, Format(message));
        }

        public static void LogException(Exception exception)
        {
            sink(LogType.Exception, exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        static string Format(object message)
        {
            if (message == null)
            {
                return "Null";
            }
            return message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
        }
    }

    /// <summary>Kept in memory; the host may give it a file that keeps it between runs.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            // With no file set by the host, Save writes nothing in this stub, and values last only
            // for the run, unlike Unity, which always writes to the platform's storage.
            if (file == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : "f";
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : pair.Value.ToString();
                lines.Add(kind + "\t" + pair.Key + "\t" + text);
            }
            File.WriteAllLines(file, lines);
        }

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                if (parts[0] == "i")
                {
                    values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else if (parts[0] == "f")
                {
                    values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is discarded in this stub, unlike Unity's attribute, which keeps it.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }
}
