// Stand-in for the Unity engine's static services the game's scripts call: Time, Input, Screen,
// Application, Debug, PlayerPrefs, Random and Social. Output goes to Host.Write as plain lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
        public static float timeSinceLevelLoad;
        public static float unscaledTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        Backspace,
        Return,
        Space,
        Alpha0,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        public static void LoadLevel(string name)
        {
            Host.pendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            Host.Write("url: " + url);
        }
    }

    public static class Debug
    {
        public static bool developerConsoleVisible;

        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message, Object context = null)
        {
            Host.Write(message.ToString());
        }

        public static void LogWarning(object message, Object context = null)
        {
            Host.Write("warning: " + message);
        }

        public static void LogError(object message, Object context = null)
        {
            Host.Write("error: " + message);
        }

        public static void LogException(Exception exception, Object context = null)
        {
            Host.Write("exception: " + exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
        {
            Host.Write("line: " + start + " to " + end);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
        {
            DrawLine(start, start + dir, color, duration, depthTest);
        }

        public static void Break()
        {
        }

        public static void DebugBreak()
        {
        }

        public static void ClearDeveloperConsole()
        {
        }
    }

    /// <summary>
    /// Kept in a plain text file, one "key=value" a line; the file is named by the PLAYERPREFS_FILE
    /// environment variable, else PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        static Dictionary<string, string> values;
        static string loadedPath;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedPath == path) return values;
                loadedPath = path;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    foreach (var line in File.ReadAllLines(path).Where(l => l.Contains("=")))
                    {
                        values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        static int current;

        public static int seed
        {
            get { return current; }
            set { current = value; generator = new System.Random(value); }
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
