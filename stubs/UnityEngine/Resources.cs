// Stand-in for Unity's engine: assets loaded from a folder, PlayerPrefs kept in a file, JsonUtility.
// Not Unity; only the members this project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class Resources
    {
        // 资源根目录（src/Assets/Resources），由 example 或测试设置
        public static string root;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path)), fileName = Path.GetFileName(path);
            string file = fileName != "" && Directory.Exists(dir) ? Directory.GetFiles(dir, fileName + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (!loaded.TryGetValue(file, out var asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file))
                {
                    case ".png": asset = new Sprite { name = name }; break;
                    case ".wav":
                        byte[] wav = File.ReadAllBytes(file);
                        // Length is the bytes after a 44-byte WAV header divided by the byte rate
                        // stored at offset 28; Unity takes it from the decoded clip.
                        asset = new AudioClip { name = name, length = (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28) };
                        break;
                    default: asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
                }
                loaded[file] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class PlayerPrefs
    {
        // 存档文件的路径，由 example 或测试设置；为 null 时只存在内存里
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        /// <summary>
        /// Writes the file on every SetInt, whereas Unity keeps changes in memory until Save or a
        /// normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values)); }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}
