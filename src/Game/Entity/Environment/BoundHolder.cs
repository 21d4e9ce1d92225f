/*
 * Exposes the world-space bounds of the required collider. They are cached in Awake, and
 * GenerateBounds reads fresh bounds on every call.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    [RequireComponent(typeof(Collider))]
    public class BoundHolder : MonoBehaviour, IBoundHolder
    {
        public Bounds Bounds { get; private set; }

        private void Awake()
        {
            Bounds = GenerateBounds();
        }

        public Bounds GenerateBounds()
        {
            return GetComponent<Collider>().bounds;
        }
    }
}
