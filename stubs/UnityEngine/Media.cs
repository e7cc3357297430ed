// Stand-in for Unity's renderers, animation, audio, GL lines, assets, resources, saved
// preferences, the application and input, with the members the project calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { English, Japanese, Korean, Russian, Vietnamese }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        internal override void OnCopied() { material = new Material { color = material.color }; }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        double until;
        public AudioClip clip;
        /// <summary>The clip that sounded last, by Play or PlayOneShot.</summary>
        public AudioClip lastPlayed;

        public bool isPlaying { get { return Engine.realtime < until; } }

        public void Play()
        {
            lastPlayed = clip;
            until = Engine.realtime + (clip ? clip.length : 0);
        }

        public void PlayOneShot(AudioClip shot)
        {
            lastPlayed = shot;
            until = Math.Max(until, Engine.realtime + shot.length);
        }
    }

    /// <summary>Plays states the scene gives: each lasts its length, then sends its event to the object.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, KeyValuePair<float, string>> states = new Dictionary<string, KeyValuePair<float, string>>();
        string playing;
        float elapsed;

        public void AddState(string state, float length, string endEvent) { states[state] = new KeyValuePair<float, string>(length, endEvent); }

        public void Play(string stateName)
        {
            playing = states.ContainsKey(stateName) ? stateName : null;
            elapsed = 0;
        }

        void Update()
        {
            if (playing == null) return;
            elapsed += Time.deltaTime;
            if (elapsed < states[playing].Key) return;
            string ev = states[playing].Value;
            playing = null;
            gameObject.SendMessage(ev);
        }
    }

    public static class GL
    {
        public const int LINES = 1;
        internal static List<Vector3> lines = new List<Vector3>();
        /// <summary>Lines drawn this frame (two vertices each).</summary>
        public static int lineCount { get { return lines.Count / 2; } }
        /// <summary>
        /// Begin and End do nothing in this stub, unlike Unity, where they open and close
        /// immediate-mode drawing. Color is ignored here, while Unity applies it to the vertices
        /// that follow. Vertex only records the point, so lines can be counted.
        /// </summary>
        public static void Begin(int mode) { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { lines.Add(v); }
        public static void End() { }
    }

    public static class Resources
    {
        /// <summary>
        /// The type argument is ignored in this stub. Any file matching the path in a Resources
        /// folder beside the program comes back as a TextAsset, unlike Unity, which loads an asset
        /// of the requested type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    /// <summary>Kept in prefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        /// <summary>
        /// Ints are stored as text in this stub, so GetString on an int key returns its digits,
        /// while Unity keeps the types apart and returns the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".stickfight");

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "ru": return SystemLanguage.Russian;
                    case "vi": return SystemLanguage.Vietnamese;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        /// <summary>
        /// Only logs in this stub; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Opening " + url); }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>The host sets an axis as a joystick would.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// <summary>
        /// An axis never set gives 0 in this stub, unlike Unity, which throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }
}
