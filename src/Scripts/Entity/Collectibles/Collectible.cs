/*
 * Collectible component that carries a count and a type, tracks whether it has been collected, and
 * removes itself by destroying its GameObject. Its mover is created lazily around its transform.
 * OnDestroy raises OnDestroyed with the collectible itself, so listeners hear of every removal,
 * including CollectibleHolder, Explode and scene unload.
 */
using System;
using VELMELIX.Entity.Collectibles.Placers;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class Collectible : MonoBehaviour, ICollectible
    {
        [SerializeField] private int collectibleCount = 1;
        [SerializeField] private CollectibleType collectibleType;

        private CollectibleMover _mover;

        public event Action<ICollectible> OnDestroyed;

        public int CollectibleCount => collectibleCount;
        public CollectibleType CollectibleType => collectibleType;
        public bool IsCollected { get; set; }
        /// <summary>
        /// Turns false once IsCollected is set, so the collectible is allowed only until it is
        /// collected.
        /// </summary>
        public bool AllowThisCollectible => !IsCollected;
        public int CurrentTargetIndex { get; set; }
        /// <summary>
        /// Collider, MaterialsMainColor and layer query the GameObject on every access; reading
        /// .material gives the renderer its own material instance.
        /// </summary>
        public Collider Collider => GetComponent<Collider>();
        public Vector3 HolderLocalPosition => transform.localPosition;
        public Color MaterialsMainColor => GetComponentInChildren<Renderer>().material.color;
        public CollectibleMover Mover => _mover ??= new CollectibleMover(transform);
        public CollectibleParent CollectibleParent { get; set; }

        public int layer
        {
            get => gameObject.layer;
            set => gameObject.layer = value;
        }

        public void ChangeMaterial(Material material)
        {
            GetComponentInChildren<Renderer>().material = material;
        }

        public void ChangeTarget(Vector3 target)
        {
        }

        public void CollectBehaviour()
        {
        }

        public void CollectibleHolder(CollectiblePlacer[] placers, Collider collider, Material material, Color color)
        {
            // The passed material and every placer take this collectible's own color before it
            // destroys itself.
            material.color = MaterialsMainColor;
            foreach (var placer in placers)
                placer.ChangeColor(MaterialsMainColor);
            OnRemoved();
        }

        public void Drop()
        {
            // Moves the object to the scene root and keeps its world position.
            transform.parent = null;
        }

        public void Explode(float force, Vector3 position, float radius, bool upwards)
        {
            OnRemoved();
        }

        public void OnRemoved()
        {
            // Unity destroys the object later in the frame, so OnDestroyed fires then and not
            // during this call.
            Destroy(gameObject);
        }

        public void StartGoingForward()
        {
        }

        public void StopGoingForward()
        {
        }

        private void OnDestroy()
        {
            OnDestroyed?.Invoke(this);
        }
    }
}
