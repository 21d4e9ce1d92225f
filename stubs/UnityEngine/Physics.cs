// Stand-in for Unity: colliders, rigidbodies and trigger messages from a plain bounds-overlap test.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }

    public struct LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            // An unknown name is appended as a new layer here and its index returned, while Unity
            // returns -1 instead.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public class Collider : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        public virtual Bounds bounds => Box(Vector3.zero, Vector3.one);

        protected Bounds Box(Vector3 center, Vector3 size)
        {
            var half = size * 0.5f;
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z)));
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds => Box(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public override Bounds bounds => Box(center, Vector3.one * radius * 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public override Bounds bounds => Box(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f));
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public Vector3 velocity { get; private set; }

        /// <summary>
        /// This is always true here, while Unity reports whether the last Move touched ground.
        /// </summary>
        public bool isGrounded => true;

        public override Bounds bounds => Box(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f));

        public void Move(Vector3 motion)
        {
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            // The object moves straight through other colliders here, while Unity's Move is
            // blocked by them and slides along them.
            transform.position += motion;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float mass { get; set; } = 1f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Force and Acceleration add their whole amount at once here, with no time step, while
            // Unity scales them by the fixed time step.
            if (!isKinematic) velocity += mode == ForceMode.Impulse || mode == ForceMode.Force ? force / mass : force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) angularVelocity += torque;
        }
    }

    public static class Physics
    {
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            touching.Clear();
            ignored.Clear();
        }

        internal static void Forget(Collider c)
        {
            touching.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c);
            ignored.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c);
        }

        private static bool Live(Collider c) => c && c.enabled && !c.gameObject.isAsset && c.gameObject.activeInHierarchy;

        private static Collider[] All() => Object.FindObjectsOfType<Collider>().Where(Live).ToArray();

        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore)
            {
                ignored.Add((collider1, collider2));
                ignored.Add((collider2, collider1));
            }
            else
            {
                ignored.Remove((collider1, collider2));
                ignored.Remove((collider2, collider1));
            }
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) =>
            OverlapBox(center, halfExtents, Quaternion.identity, ~0, QueryTriggerInteraction.UseGlobal);

        /// <summary>
        /// Orientation is ignored here and colliders are tested by their axis-aligned bounds,
        /// whereas Unity uses the rotated box and each collider's real shape.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            var box = new Bounds(center, halfExtents * 2f);
            return All().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 &&
                                    !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) &&
                                    c.bounds.Intersects(box)).ToArray();
        }

        /// <summary>
        /// Hits are judged against axis-aligned bounds here, not against the collider's shape as in
        /// Unity.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
            All().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) &&
                           Hits(c.bounds, origin, direction.normalized, maxDistance));

        private static bool Hits(Bounds b, Vector3 o, Vector3 d, float far)
        {
            float near = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < b.min[i] || o[i] > b.max[i]) return false;
                    continue;
                }
                float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far;
        }

        internal static void Simulate()
        {
            var all = All();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in all.Where(c => c is CharacterController || c.attachedRigidbody != null))
                foreach (var b in all)
                {
                    // Only pairs that include a trigger are tracked, so solid contacts get no
                    // OnCollision messages and bodies never push apart, unlike Unity.
                    if (a == b || !(a.isTrigger || b.isTrigger) || ignored.Contains((a, b)) || now.Contains((b, a))) continue;
                    if (b.attachedRigidbody != null && b.attachedRigidbody == a.attachedRigidbody) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)))
                {
                    touching.Remove(pair);
                    if (Live(pair.Item1) && Live(pair.Item2)) Notify(pair, "OnTriggerExit");
                }
            foreach (var pair in now)
            {
                bool known = touching.Contains(pair) || touching.Contains((pair.Item2, pair.Item1));
                if (!known) touching.Add(pair);
                if (Live(pair.Item1) && Live(pair.Item2)) Notify(pair, known ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        private static void Notify((Collider a, Collider b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        private static void Deliver(Collider self, Collider other, string message)
        {
            if (!Live(self) || !Live(other)) return;
            var targets = self.GetComponents<MonoBehaviour>().ToList();
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.AddRange(body.GetComponents<MonoBehaviour>());
            foreach (var mb in targets)
                if (mb && mb.enabled) EngineHost.Send(mb, message, new object[] { other });
        }
    }
}
