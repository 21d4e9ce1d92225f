// Stand-in for Unity: Debug, Input, PlayerPrefs, Resources and SceneManager on the host's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString());

        public static void LogWarning(object message) => Write("Warning: " + message);

        public static void LogError(object message) => Write("Error: " + message);

        public static void LogException(Exception exception) => Write("Exception: " + exception);

        public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args));

        /// <summary>
        /// This draws nothing, while Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f)
        {
        }

        private static void Write(string line)
        {
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Input
    {
        /// <summary>
        /// An unknown key name gives false in these methods, unlike Unity, which throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) => EngineHost.keysDown.Contains(name);

        public static bool GetKey(string name) => EngineHost.keys.TryGetValue(name, out var down) && down;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key) => values.Remove(key);

        public static void DeleteAll() => values.Clear();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void SetString(string key, string value) => values[key] = value;

        /// <summary>
        /// Nothing in this class loads the file back, so prefs start empty on each run, unlike
        /// Unity's, which persist between runs.
        /// </summary>
        public static void Save() => File.WriteAllText(Path.Combine(Path.GetTempPath(), "PlayerPrefs.json"), JsonConvert.SerializeObject(values));
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Reset() => loaded.Clear();

        /// <summary>
        /// Only *.json files are read as assets here, while Unity's Resources load any imported
        /// asset type.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f).Select(f => (T)Load(typeof(T), f)).ToArray();
        }

        /// <summary>
        /// Only assets that already exist are searched, matched on the last path segment, while
        /// Unity loads the asset at the full path under Resources.
        /// </summary>
        public static Object Load(string path) =>
            EngineHost.objects.FirstOrDefault(g => g.isAsset && g.name == Path.GetFileName(path));

        private static Object Load(Type type, string file)
        {
            if (loaded.TryGetValue(file, out var known)) return known;
            var name = Path.GetFileNameWithoutExtension(file);
            var asset = loaded[file] = type == typeof(GameObject) ? EngineHost.Prefab(name) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            if (File.Exists(file)) JsonConvert.PopulateObject(File.ReadAllText(file), asset, new JsonSerializerSettings { ContractResolver = new FieldResolver(), Converters = { new AssetConverter() } });
            return asset;
        }

        private class FieldResolver : DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                    .Where(Object.IsSerialized).Cast<System.Reflection.MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        private class AssetConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                return Load(objectType, Path.Combine(AppContext.BaseDirectory, "Resources", JToken.Load(reader) + ".json"));
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(((Object)value).name);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only constructs the object, while Unity's CreateInstance also calls Awake and
        /// OnEnable on it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }

        public bool IsValid() => name != null;
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        private static Scene _active;
        private static int? _pending;
        private static AsyncOperation _operation;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => EngineHost.scenes.Count;

        public static Scene GetActiveScene() => _active;

        internal static void Reset()
        {
            _active = default;
            _pending = null;
            activeSceneChanged = null;
            sceneLoaded = null;
        }

        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            LoadSceneAsync(EngineHost.scenes.FirstOrDefault(s => s.Value.Item1 == sceneName, new KeyValuePair<int, (string, Action)>(-1, default)).Key);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!EngineHost.scenes.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            _pending = sceneBuildIndex;
            return _operation = new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (_pending == null) return;
            var index = _pending.Value;
            _pending = null;
            foreach (var go in EngineHost.objects.ToArray())
                if (!go.isAsset && !go.dontDestroy && go.transform.parent == null) EngineHost.DestroyNow(go);
            var old = _active;
            var (name, build) = EngineHost.scenes[index];
            _active = new Scene { name = name, buildIndex = index };
            EngineHost.levelLoadTime = Time.time;
            activeSceneChanged?.Invoke(old, _active);
            build();
            _operation?.Complete();
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }
    }
}
