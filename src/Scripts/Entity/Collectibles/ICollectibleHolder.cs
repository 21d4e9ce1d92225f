/*
 * Read-only holder data: color, current force number, the IsBull and Trigger flags, layer, and
 * spawner.
 */
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public interface ICollectibleHolder
    {
        Color Color { get; }
        int CurrentForceNum { get; }
        bool IsBull { get; }
        int Layer { get; }
        ICollectibleSpawner Spawner { get; }
        bool Trigger { get; }
    }
}
