// Stand-in for the Unity engine's platform services: Application, Screen, Time, Input, Debug,
// GUI, PlayerPrefs, Resources, TextAsset, Texture, WWW and the Android bridge. The host sets the
// screen and the keys; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                // The language comes from the LANG environment variable here, not from the
                // operating system as in Unity, and only Russian, English and German are told
                // apart; any other or missing value gives Unknown.
                return lang.StartsWith("ru") ? SystemLanguage.Russian : lang.StartsWith("en") ? SystemLanguage.English
                    : lang.StartsWith("de") ? SystemLanguage.German : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(int index) { Engine.pendingLevel = index; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.Quit = true;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class Time
    {
        /// <summary>
        /// Time here follows only the engine's frame count at a fixed 60 frames a second, so 90
        /// frames read as 1.5 s, unlike Unity, where it follows real elapsed time.
        /// </summary>
        public static float time { get { return Engine.frames / 60f; } }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.up.Contains(key); }
        public static bool GetKeyDown(string name) { return Engine.down.Contains((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one key and value a line.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            string[] kv = line.Split('\t');
                            if (kv.Length == 2) prefs[kv[0]] = kv[1];
                        }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static int GetInt(string key) { return Prefs.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0; }
        public static float GetFloat(string key) { return Prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            if (Prefs.TryGetValue(key, out string old) && old == value) return;
            Prefs[key] = value;
            // Each changed value is written to the file at once, unlike Unity, which keeps changes
            // in memory until PlayerPrefs.Save or quitting.
            Save();
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Prefs) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(FileName, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>A blank placeholder: a name and a size, no pixels.</summary>
    public class Texture : Object
    {
        public int width, height;
        public Texture(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/PATH.txt beside the program; null when it is missing.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored and every hit is a TextAsset read from a .txt file,
            // unlike Unity, which loads an asset of the asked type.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    /// <summary>Reads file:// URLs at once; another scheme gives an error and empty text.</summary>
    public class WWW
    {
        public readonly string text = string.Empty;

        public WWW(string url)
        {
            if (url.StartsWith("file://")) text = File.ReadAllText(new Uri(url).LocalPath);
            else Debug.LogError("WWW: no network here for " + url);
        }
    }

    /// <summary>Stands in for the Android ad layer: a static call prints its name and shows no ad.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) { Console.WriteLine(className + "." + methodName + "()"); }
        public void Dispose() { }
    }
}
