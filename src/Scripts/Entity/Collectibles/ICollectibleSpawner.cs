/*
 * Interface for objects that spawn a collectible and return its GameObject.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public interface ICollectibleSpawner
    {
        GameObject SpawnCollectible();
    }
}
