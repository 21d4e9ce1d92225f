// Stand-in for Unity: rendering, animation and particle components that only keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            _properties = new Dictionary<string, object>(source._properties);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetColor(string name, Color value) => _properties[name] = value;

        public Color GetColor(string name) => _properties.TryGetValue(name, out var v) ? (Color)v : Color.white;

        public void SetFloat(string name, float value) => _properties[name] = value;

        public float GetFloat(string name) => _properties.TryGetValue(name, out var v) ? (float)v : 0f;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        private Material[] _shared = { new Material(Shader.Find("Standard")) };
        private bool _instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => _shared.FirstOrDefault();
            set => sharedMaterials = new[] { value };
        }

        /// <summary>
        /// Both material arrays are returned and stored by reference, unlike Unity, which copies
        /// the array, so editing an entry here changes the renderer directly.
        /// </summary>
        public Material[] sharedMaterials
        {
            get => _shared;
            set
            {
                _shared = value;
                _instanced = false;
            }
        }

        public Material material
        {
            get => materials.FirstOrDefault();
            set => materials = new[] { value };
        }

        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    _shared = _shared.Select(m => m == null ? null : new Material(m)).ToArray();
                    _instanced = true;
                }
                return _shared;
            }
            set
            {
                _shared = value;
                _instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; }

        public int[] triangles { get; set; }

        public Vector2[] uv { get; set; }

        /// <summary>
        /// This does nothing, unlike Unity, which computes normals from the triangles.
        /// </summary>
        public void RecalculateNormals()
        {
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh _mesh;

        public Mesh mesh
        {
            get => _mesh ??= new Mesh();
            set => _mesh = value;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// This draws nothing, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public float normalizedTime { get; internal set; }

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public string lastTrigger { get; private set; }

        public string currentState { get; private set; }

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            _parameters[name] = true;
        }

        public void ResetTrigger(string name) => _parameters.Remove(name);

        public void SetBool(string name, bool value) => _parameters[name] = value;

        public void SetInteger(string name, int value) => _parameters[name] = value;

        public void SetFloat(string name, float value) => _parameters[name] = value;

        public bool GetBool(string name) => _parameters.TryGetValue(name, out var v) && (bool)v;

        public int GetInteger(string name) => _parameters.TryGetValue(name, out var v) ? (int)v : 0;

        public float GetFloat(string name) => _parameters.TryGetValue(name, out var v) ? (float)v : 0f;

        public void Play(string stateName) => currentState = stateName;

        /// <summary>
        /// This reports only the state last passed to Play, ignores the layer and leaves
        /// normalizedTime at 0, unlike Unity, whose state machine moves on over time.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = currentState };
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public void Stop() => isPlaying = false;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public EmissionModule emission => new EmissionModule(this);

        internal bool emissionEnabled = true;

        internal MinMaxCurve emissionRate;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            public bool enabled
            {
                get => _system.emissionEnabled;
                set => _system.emissionEnabled = value;
            }

            public MinMaxCurve rateOverTime
            {
                get => _system.emissionRate;
                set => _system.emissionRate = value;
            }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
    }
}
