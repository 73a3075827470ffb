// Stand-in for the Unity engine (UnityEngine): application, scenes, resources, text assets, player prefs and the debug log, written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public class AsyncOperation : YieldInstruction
    {
    }

    public static class Application
    {
        static string persistent;
        public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
        public static string persistentDataPath
        {
            get { return persistent ?? Path.Combine(Directory.GetCurrentDirectory(), "Saves"); }
            set { persistent = value; PlayerPrefs.data = null; }
        }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool HasProLicense() { return false; }
        public static void LoadLevel(string name) { if (EngineHost.inFrame) EngineHost.nextScene = name; else EngineHost.LoadScene(name, false); }
        public static void LoadLevelAdditive(string name) { EngineHost.LoadScene(name, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { EngineHost.LoadScene(name, true); return new AsyncOperation(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            Object a;
            if (EngineHost.assets.TryGetValue(path, out a) && type.IsInstanceOfType(a)) return a;
            if (EngineHost.prefabs.ContainsKey(path) && type.IsAssignableFrom(typeof(GameObject))) return EngineHost.Placeholder(path);
            string root = Path.Combine(Application.dataPath, "Resources");
            if (!Directory.Exists(root)) return null;
            foreach (var f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string rel = Path.GetRelativePath(root, f).Replace('\\', '/'), ext = Path.GetExtension(rel).ToLowerInvariant();
                if (ext.Length > 0) rel = rel.Substring(0, rel.Length - ext.Length);
                if (ext == ".meta" || !string.Equals(rel, path, StringComparison.OrdinalIgnoreCase)) continue;
                var bytes = File.ReadAllBytes(f);
                Object o = ext == ".wav" ? AudioClip.Create(Path.GetFileNameWithoutExtension(f), WavLength(bytes))
                    : new TextAsset { name = Path.GetFileNameWithoutExtension(f), text = File.ReadAllText(f) };
                if (type.IsInstanceOfType(o)) return o;
            }
            return null;
        }
        static float WavLength(byte[] b)
        {
            int rate = 0, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                if (id == "fmt ") rate = BitConverter.ToInt32(b, pos + 16);
                if (id == "data") return rate > 0 ? (float)Math.Min(size, b.Length - pos - 8) / rate : 0;
                pos += 8 + size + (size & 1);
            }
            return 0;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string[]> data;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string[]> Data
        {
            get
            {
                if (data == null)
                {
                    try { data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : null; }
                    catch (Exception e) { EngineHost.Error(e); }
                    if (data == null) data = new Dictionary<string, string[]>();
                }
                return data;
            }
        }
        static void Set(string key, string type, string value)
        {
            Data[key] = new[] { type, value };
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
        }
        static string Get(string key, string type)
        {
            string[] v;
            return Data.TryGetValue(key, out v) && v.Length == 2 && v[0] == type ? v[1] : null;
        }
        static CultureInfo Inv { get { return CultureInfo.InvariantCulture; } }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(Inv)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", Inv)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
        public static int GetInt(string key, int defaultValue) { var s = Get(key, "int"); return s == null ? defaultValue : int.Parse(s, Inv); }
        public static float GetFloat(string key, float defaultValue) { var s = Get(key, "float"); return s == null ? defaultValue : float.Parse(s, Inv); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
        public static void Save() { }
    }

    public static class Debug
    {
        static string S(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { EngineHost.Print("[log] " + S(message)); }
        public static void LogError(object message) { EngineHost.Print("[error] " + S(message)); }
    }
}
