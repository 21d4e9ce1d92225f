/*
 * Interface exposing a collectible skin index and a position.
 */
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public interface ICollectiblePositionHolder
    {
        int CollectibleSkinIndex { get; }
        Vector3 Position { get; }
    }
}
