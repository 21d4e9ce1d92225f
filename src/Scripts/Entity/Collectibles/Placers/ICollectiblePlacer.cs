/*
 * Interface for collectible placers: a write-only area holder, a transform, a float Availability
 * for a color, and initialization with a color.
 */
using VELMELIX.Entity.Environment;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles.Placers
{
    public interface ICollectiblePlacer
    {
        ICollectiblePositionHolder _area { set; }
        Transform transform { get; }
        float Availability(Color color);
        void Init(Color color, bool isBonus);
    }
}
