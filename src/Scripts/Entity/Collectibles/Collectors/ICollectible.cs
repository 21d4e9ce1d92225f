/*
 * Contract for a collectible object: its GameObject, collider and type, count and permission
 * flags, position and color data, parent and mover links, and calls that move, collect, drop,
 * explode or remove it. OnDestroyed passes the collectible itself, so one handler can serve many
 * collectibles.
 */
using System;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Placers;
using UnityEngine;

namespace VELMELIX.Entity
{
    public interface ICollectible
    {
        event Action<ICollectible> OnDestroyed;

        GameObject gameObject { get; }
        Transform transform { get; }
        /// <summary>
        /// layer, IsCollected and CurrentTargetIndex are write-only here, so state set through them
        /// can't be read back via this interface.
        /// </summary>
        int layer { set; }
        Collider Collider { get; }
        CollectibleType CollectibleType { get; }
        int CollectibleCount { get; }
        bool AllowThisCollectible { get; }
        bool IsCollected { set; }
        int CurrentTargetIndex { set; }
        Vector3 HolderLocalPosition { get; }
        Color MaterialsMainColor { get; }
        CollectibleParent CollectibleParent { get; }
        CollectibleMover Mover { get; }

        void ChangeMaterial(Material material);
        void ChangeTarget(Vector3 target);
        void CollectibleHolder(CollectiblePlacer[] placers, Collider collider, Material material, Color color);
        void StartGoingForward();
        void StopGoingForward();
        void CollectBehaviour();
        void Drop();
        void Explode(float force, Vector3 position, float radius, bool upwards);
        void OnRemoved();
    }
}
