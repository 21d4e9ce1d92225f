/*
 * Marks a position for a collectible and stores a skin index passed to Setup; CollectibleSkinIndex
 * stays 0 until Setup runs.
 */
using VELMELIX.Entity.Environment;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class CollectiblePositionHolder : MonoBehaviour, ICollectiblePositionHolder
    {
        public int CollectibleSkinIndex { get; private set; }
        public Vector3 Position => transform.position;

        public void Setup(int skinIndex)
        {
            CollectibleSkinIndex = skinIndex;
        }
    }
}
