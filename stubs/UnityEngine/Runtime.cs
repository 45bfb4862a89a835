// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, scene
// loading, PlayerPrefs (kept in a file), Debug, SystemInfo, LayerMask, WaitForSeconds and
// Unity Analytics.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time = 0;
        public static float deltaTime = 0;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Holds what the start queued for the current frame; Engine clears it after the frame.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static List<KeyCode> keys = new List<KeyCode>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool anyKeyDown
        {
            get { return keys.Count > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 800;
    }

    public static class Application
    {
        public static string version = "1.0";

        public static int loadedLevel
        {
            get { return Engine.loadedLevel; }
        }

        public static void LoadLevel(int index)
        {
            Engine.Load(index, index.ToString());
        }

        public static void Quit()
        {
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the URL; Unity would open it.
            Debug.Log("OpenURL: " + url);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Holds ints only, kept as key=value lines in a text file read on first use. Unity keeps prefs
    /// in platform storage and also stores floats and strings.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] pair = line.Split('=');
                            prefs[pair[0]] = int.Parse(pair[1]);
                        }
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Prefs)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(path, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = Environment.MachineName;
    }

    public class UnityException : Exception
    {
    }

    /// <summary>
    /// The project's layer settings.
    /// </summary>
    public static class LayerMask
    {
        static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Insects" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers, layerName);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        /// <summary>
        /// The mode is ignored, so an Additive load still removes every object that is not kept,
        /// unlike Unity, which keeps the current scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Application.LoadLevel(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.Load(sceneName);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Console.WriteLine("[Unity Analytics] event " + customEventName);
        }
    }
}
