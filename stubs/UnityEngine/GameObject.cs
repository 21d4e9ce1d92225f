// Stand-in for Unity: GameObject, its components, tag, layer and active state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool dontDestroy;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = EngineHost.creatingAsset;
            AttachComponent(new Transform());
            EngineHost.objects.Add(this);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Every object reports the active scene here, prefab assets included, whereas Unity
        /// returns the scene the object itself belongs to.
        /// </summary>
        public Scene scene => SceneManager.GetActiveScene();

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            if (value)
            {
                activeSelfValue = true;
                EngineHost.Activate(this);
            }
            else
            {
                EngineHost.Deactivate(this);
                activeSelfValue = false;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = AddComponentNoMessages(componentType);
            if (activeInHierarchy && !isAsset) EngineHost.Awaken(c);
            return c;
        }

        internal Component AddComponentNoMessages(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var old = transform;
                var rect = new RectTransform();
                rect.gameObject = this;
                rect.CopyFrom(old);
                components[0] = rect;
                return rect;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponentNoMessages(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            return c;
        }

        private void AttachComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) EngineHost.behaviours.Add(mb);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.TryGetComponent<T>(out var c)) return c;
            return default;
        }

        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            // Inactive parents are included here, while Unity's overload without includeInactive
            // skips components on inactive objects.
            for (var t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                EngineHost.Send(mb, methodName, value == null ? Array.Empty<object>() : new[] { value });
        }

        /// <summary>
        /// The name is matched whole, so a path like "Parent/Child" finds nothing here, while Unity
        /// walks the hierarchy for names containing '/'.
        /// </summary>
        public static GameObject Find(string name) =>
            EngineHost.objects.FirstOrDefault(g => !g.isAsset && !g.destroyed && g.activeInHierarchy && g.name == name);

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.objects.Where(g => !g.isAsset && !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
    }
}
