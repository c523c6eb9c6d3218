// Stand-in for Unity's platform services (engine not available here): Time (simulated by Engine),
// Screen, SystemInfo, Input (no touches; mouse buttons set by the input driver), Application
// (version, persistentDataPath under $XDG_CONFIG_HOME or ~/.config, Quit, logMessageReceived),
// Debug (Player.log in persistentDataPath plus logMessageReceived), PlayerPrefs (kept in a plain
// text file "prefs" in persistentDataPath) and Resources (objects registered by path).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal const float k_DeltaTime = 0.05f;
        internal const double k_DeltaTimeExact = 0.05;
        internal static double s_Time;
        internal static int s_FrameCount;

        /// <summary>Seconds at the start of this frame (0.05 s a frame).</summary>
        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float deltaTime
        {
            // Fixed at 0.05 s; Unity's deltaTime is the measured length of the last frame and so
            // varies from frame to frame.
            get { return k_DeltaTime; }
        }
    }

    public static class Screen
    {
        private static int s_Width = 1920;
        private static int s_Height = 1080;
        private static bool s_FullScreen = true;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static bool fullScreen
        {
            get { return s_FullScreen; }
            set { s_FullScreen = value; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size is reported at once; Unity applies SetResolution only when the current
            // frame ends.
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
        }

        internal static void ResetState()
        {
            s_Width = 1920;
            s_Height = 1080;
            s_FullScreen = true;
        }
    }

    public enum DeviceType
    {
        Handheld = 1,
        Desktop = 3
    }

    public static class SystemInfo
    {
        public static DeviceType deviceType
        {
            // Always Desktop here; Unity reports the kind of device it runs on, such as Handheld
            // on a phone.
            get { return DeviceType.Desktop; }
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        private static readonly bool[] s_MouseButtons = new bool[3];

        public static int touchCount
        {
            // Always 0 here, and touches is always empty, whatever the device; Unity reports the
            // real touches on a touch screen.
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < s_MouseButtons.Length && s_MouseButtons[button];
        }

        /// <summary>Stand-in only: the input driver presses (true) or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (button >= 0 && button < s_MouseButtons.Length)
            {
                s_MouseButtons[button] = down;
            }
        }

        internal static void ResetState()
        {
            Array.Clear(s_MouseButtons, 0, s_MouseButtons.Length);
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string version
        {
            // A fixed value here; Unity returns the version set in the project's player settings.
            get { return "1.0"; }
        }

        /// <summary>($XDG_CONFIG_HOME or $HOME/.config)/unity3d/RenlaNia/Rawsiko, read anew each time.</summary>
        public static string persistentDataPath
        {
            get
            {
                string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                if (string.IsNullOrEmpty(config))
                {
                    string home = Environment.GetEnvironmentVariable("HOME");
                    if (string.IsNullOrEmpty(home))
                    {
                        home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    }
                    config = Path.Combine(home, ".config");
                }
                return Path.Combine(config, "unity3d", "RenlaNia", "Rawsiko");
            }
        }

        /// <summary>Asks the player to stop (Engine.QuitRequested); PlayerPrefs are written, as on quit.</summary>
        public static void Quit()
        {
            PlayerPrefs.SaveIfLoaded();
            Engine.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler == null)
            {
                return;
            }
            foreach (LogCallback callback in handler.GetInvocationList())
            {
                try
                {
                    callback(condition, stackTrace, type);
                }
                catch (Exception)
                {
                    // A failing log listener must not log again (it would loop).
                }
            }
        }
    }

    public static class Debug
    {
        private static readonly object s_Lock = new object();
        private static StreamWriter s_Writer;
        private static string s_WriterPath;

        public static void Log(object message)
        {
            // The stack trace passed on is empty for Log, LogFormat, LogWarning and LogError, so
            // Player.log and logMessageReceived listeners get none; Unity normally hands them the
            // stack of the call.
            Write(Text(message), "", LogType.Log);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(string.Format(format, args), "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(Text(message), "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(Text(message), "", LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            if (exception == null)
            {
                Write("Null exception", "", LogType.Exception);
                return;
            }
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static void Write(string condition, string stackTrace, LogType type)
        {
            AppendToFile(stackTrace.Length > 0 ? condition + "\n" + stackTrace : condition);
            Application.RaiseLog(condition, stackTrace, type);
        }

        // Player.log is kept open for appending; it is reopened when the folder changes or the
        // file has been removed.
        private static void AppendToFile(string text)
        {
            lock (s_Lock)
            {
                try
                {
                    string path = Path.Combine(Application.persistentDataPath, "Player.log");
                    if (s_Writer == null || path != s_WriterPath || !File.Exists(path))
                    {
                        CloseWriter();
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // Append mode keeps the lines of earlier runs in the file; Unity starts a
                        // fresh Player.log on each run and keeps the previous one as
                        // Player-prev.log.
                        FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                        s_Writer = new StreamWriter(stream, new UTF8Encoding(false));
                        s_Writer.AutoFlush = true;
                        s_WriterPath = path;
                    }
                    s_Writer.WriteLine(text);
                }
                catch (IOException)
                {
                    CloseWriter();
                }
                catch (UnauthorizedAccessException)
                {
                    CloseWriter();
                }
            }
        }

        private static void CloseWriter()
        {
            if (s_Writer != null)
            {
                try
                {
                    s_Writer.Dispose();
                }
                catch (IOException)
                {
                }
            }
            s_Writer = null;
            s_WriterPath = null;
        }

        internal static void CloseLog()
        {
            lock (s_Lock)
            {
                CloseWriter();
            }
        }
    }

    /// <summary>
    /// Int, float and string values by key. Read lazily from persistentDataPath/prefs (one entry a
    /// line: type, key and value separated by tabs, with \\, \t, \n and \r escaped), written by
    /// Save(). A key read with another type than it was stored with gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string k_FileName = "prefs";

        private static Dictionary<string, object> s_Values;
        private static string s_LoadedFrom;

        private static Dictionary<string, object> Values
        {
            get
            {
                string folder = Application.persistentDataPath;
                if (s_Values == null || s_LoadedFrom != folder)
                {
                    s_Values = Load(Path.Combine(folder, k_FileName));
                    s_LoadedFrom = folder;
                }
                return s_Values;
            }
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key)
        {
            return Get(key, 0f);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static string GetString(string key)
        {
            return Get(key, "");
        }

        // The value under key when it was set with that type, else the default, as Unity answers.
        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            Dictionary<string, object> values = Values;
            string path = Path.Combine(s_LoadedFrom, k_FileName);
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in values)
            {
                string type;
                string value;
                if (entry.Value is int)
                {
                    type = "int";
                    value = ((int)entry.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (entry.Value is float)
                {
                    type = "float";
                    value = ((float)entry.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "string";
                    value = (string)entry.Value;
                }
                // Each entry becomes one tab-separated line, e.g. int, then the key, then 5;
                // Unity's prefs file at this path on Linux is XML, which Load skips line by line
                // because it does not split into three tab-separated parts, so neither format is
                // read by the other.
                text.Append(type).Append('\t').Append(Escape(entry.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            Directory.CreateDirectory(s_LoadedFrom);
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        internal static void SaveIfLoaded()
        {
            if (s_Values != null && s_LoadedFrom == Application.persistentDataPath)
            {
                Save();
            }
        }

        internal static void ResetCache()
        {
            s_Values = null;
            s_LoadedFrom = null;
        }

        private static Dictionary<string, object> Load(string path)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                if (parts[0] == "int")
                {
                    int i;
                    if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    {
                        values[key] = i;
                    }
                }
                else if (parts[0] == "float")
                {
                    float f;
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    {
                        values[key] = f;
                    }
                }
                else if (parts[0] == "string")
                {
                    values[key] = value;
                }
            }
            return values;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
            {
                return s;
            }
            StringBuilder b = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length)
                {
                    b.Append(c);
                    continue;
                }
                char next = s[++i];
                switch (next)
                {
                    case 't': b.Append('\t'); break;
                    case 'n': b.Append('\n'); break;
                    case 'r': b.Append('\r'); break;
                    default: b.Append(next); break;
                }
            }
            return b.ToString();
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();

        /// <summary>What Resources.Add registered under path, if it is a T and still alive; else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object found;
            if (path != null && s_Registered.TryGetValue(path, out found) && Object.IsAlive(found))
            {
                return found as T;
            }
            return null;
        }

        /// <summary>Stand-in only: registers an object (a prefab) under a path for Load.</summary>
        public static void Add(string path, Object obj)
        {
            s_Registered[path] = obj;
        }

        internal static void Clear()
        {
            s_Registered.Clear();
        }
    }
}
