// Stand-in for Unity's engine, not Unity: assets, sound, settings and JSON.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;

        public override string ToString() => text;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animation : Behaviour
    {
        /// <summary>Nothing is drawn here, so there is nothing to play.</summary>
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the clip's name; nothing is heard, unlike Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Engine.Print("[sound] " + clip?.name);
    }

    /// <summary>Reads from the Resources folder copied next to the build.</summary>
    public static class Resources
    {
        static readonly string root = Path.Combine(System.AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string file = Directory.GetFiles(Path.GetDirectoryName(Path.Combine(root, path)), Path.GetFileName(path) + ".*").FirstOrDefault();
            if (file == null) return null;
            // Any file other than .json comes back as an AudioClip with only a name, whereas Unity
            // returns the asset as imported, with its content.
            if (Path.GetExtension(file) == ".json") return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>Settings kept in a file, so they last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> prefs;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                prefs = null;
            }
        }

        static Dictionary<string, string> Prefs =>
            prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetString(string key, string value) => Prefs[key] = value;

        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();

        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Prefs));
    }
}
