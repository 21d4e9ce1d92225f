// Stand-in for Unity: the host's part (frame loop, messages, scene registry); used by the tests and the example, never by game code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly List<string> Log = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, bool> keys = new Dictionary<string, bool>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static bool creatingAsset;
        internal static float levelLoadTime;
        private static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            keys.Clear();
            keysDown.Clear();
            scenes.Clear();
            Log.Clear();
            PlayerPrefs.DeleteAll();
            Physics.Reset();
            Resources.Reset();
            SceneManager.Reset();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = levelLoadTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
        }

        public static GameObject Prefab(string name)
        {
            creatingAsset = true;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                creatingAsset = false;
            }
        }

        public static void SetField(object target, string name, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field == null) continue;
                field.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        public static void PressKey(string key) => keysDown.Add(key);

        public static void HoldKey(string key, bool down) => keys[key] = down;

        public static void BecameVisible(GameObject go) => go.SendMessage("OnBecameVisible");

        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in Live()) Send(mb, "OnApplicationPause", new object[] { paused });
        }

        public static void Run(int frames, float dt = 1f / 60)
        {
            for (int i = 0; i < frames; i++) Step(dt);
        }

        public static void RunFor(float seconds, float dt = 1f / 60) => Run(Mathf.CeilToInt(seconds / dt), dt);

        public static void Step(float dt = 1f / 60)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            // deltaTime is exactly dt times timeScale with no cap, whereas Unity limits it to
            // Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManager.LoadPending();
            foreach (var mb in Live())
                if (!mb.started && mb.awoken)
                {
                    mb.started = true;
                    var result = Send(mb, "Start", Array.Empty<object>());
                    if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
                }
            Physics.Simulate();
            foreach (var mb in Live())
                if (mb.started) Send(mb, "Update", Array.Empty<object>());
            RunCoroutines(false);
            foreach (var mb in Live())
                if (mb.started) Send(mb, "LateUpdate", Array.Empty<object>());
            RunCoroutines(true);
            foreach (var entry in destroyQueue.ToArray())
                if (entry.at <= Time.time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.obj);
                }
            keysDown.Clear();
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            behaviours.ToArray().Where(mb => !mb.destroyed && mb.enabled && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy);

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (!c.Ready(endOfFrame)) continue;
                c.Advance();
                if (c.done) coroutines.Remove(c);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Advance();
            if (c.done) coroutines.Remove(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)owner && match(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        internal static object Send(MonoBehaviour mb, string message, object[] args)
        {
            var key = (mb.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = mb.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake", Array.Empty<object>());
            }
            if (mb.enabled && !mb.onEnabled && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Send(mb, "OnEnable", Array.Empty<object>());
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Send(mb, "OnDisable", Array.Empty<object>());
        }

        internal static void Activate(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Awaken(c);
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Disable(mb);
                StopCoroutines(mb, c => true);
            }
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        internal static void QueueDestroy(Object obj, float at) => destroyQueue.Add((obj, at));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                Deactivate(go);
                foreach (var c in go.components.ToArray()) DestroyComponent(c);
                go.transform.Detach();
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Disable(mb);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                if (mb.awoken) Send(mb, "OnDestroy", Array.Empty<object>());
                behaviours.Remove(mb);
            }
            if (c is Collider col) Physics.Forget(col);
            c.destroyed = true;
        }
    }
}
